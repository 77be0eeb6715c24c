/*
 * Renders the admin login page inside the AuthUser2 master. Initialization sets the master,
 * registers a head template and a content template, and then turns on request validation. Each
 * template only attaches a render delegate, so no output is written until the master renders its
 * placeholders. The head delegate sets the localized page title. The content delegate writes a
 * POST form to the Auth controller's Admin action, containing the return URL, an optional error
 * script and the AuthForm partial, and then writes the platform extensions.
 */
namespace Calvanex.Auth.Views.AuthAdmin {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.SessionState;
    using System.Web.UI;
    using Calvanex.UI.Helpers;
    
    
    /// <summary>
    ///AuthSystemUserPage 的文件代码隐藏类
    ///</summary>
    public class AuthSystemUserPage :  
        Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Auth.ViewModels.AuthSystemUserViewModel>, IRequiresSessionState {

        public AuthSystemUserPage() {
            AppRelativeVirtualPath = "~/Views/AuthAdmin/AuthSystemUser.aspx";
        }

        /// <summary>
        /// BuildControlTree runs after the base initialization. After that, Request.ValidateInput
        /// makes later reads of form, query string or cookie values throw when they hold
        /// markup-like input.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree();
            Request.ValidateInput();
        }

        private void BuildControlTree() {
            MasterPageFile = "/Views/Shared/AuthUser2.master";
            InitializeCulture();
            // The names "Calvanex_Head" and "Calvanex_Content" must match placeholder ids in
            // AuthUser2.master, or the master cannot place these templates.
            AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(BuildHead));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Content", new CompiledTemplateBuilder(BuildContent));
        }

        private void BuildHead(Control container) {
            // Creating the template only stores the delegate. RenderHead runs when the placeholder
            // container renders.
            container.SetRenderMethodDelegate(RenderHead);
        }

        private void RenderHead(HtmlTextWriter output, Control container) {
            output.Write("\n    ");
            Page.Title = Calvanex.I18N.Calvanex.Auth.LoginSystemTitle;
        }

        private void BuildContent(Control container) {
            container.SetRenderMethodDelegate(RenderContent);
        }

        private void RenderContent(HtmlTextWriter output, Control container) {
            output.Write("\n\n    ");
            Html.EnableClientValidation();
            // Disposing the form writes the closing tag, so the hidden field, the script and the
            // partial all end up inside the form.
            using (Html.BeginForm("Admin", "Auth", FormMethod.Post, new { id = "auth", @class = "calvanex-auth-users-background", autocomplete = "off" })) {
                output.Write("<input id=\"ReturnUrl\" name=\"ReturnUrl\" type=\"hidden\" value=\"");
                // Encoding keeps a quote in the return URL from ending the attribute. For example,
                // a"b is written as a&quot;b.
                output.Write(HttpUtility.HtmlEncode(Model.ReturnUrl));
                output.Write("\">\n\n    ");
                // The script is written only when ErrorMessage is neither null nor empty.
                if (!string.IsNullOrEmpty(Model.ErrorMessage)) {
                    output.Write("<script type=\"text/javascript\">\n        $(function () {\n            $.Calvanex.showNewError(");
                    // With true, the encoder adds the surrounding double quotes, so the message
                    // becomes a complete JavaScript string argument.
                    output.Write(HttpUtility.JavaScriptStringEncode(Model.ErrorMessage, true));
                    output.Write(");\n        });\n    </script>\n    ");
                }
                Html.RenderPartial("AuthForm", Model);
            }
            // This runs after the using block, so the extensions are written outside the form.
            Platform.RenderExtensions("/calvanex/auth/aes");
        }
    }
}
