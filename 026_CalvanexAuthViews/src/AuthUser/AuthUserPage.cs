/*
 * Renders the user login page inside the AuthUser2 master. It uses the same two-template setup and
 * request validation as the admin page. The content delegate writes a POST form with id authEx,
 * pointing to the Auth controller's User action, which holds the return URL and the AuthUsersForm
 * partial. A separate mobile button, an optional virtual keyboard and the platform extensions
 * follow the form. A closing script then wires the button to validate authEx and pass a URL to
 * authentication.
 */
namespace Calvanex.Auth.Views.AuthUser {
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.SessionState;
    using System.Web.UI;
    using Calvanex.UI.Helpers;
    
    
    /// <summary>
    ///AuthUserPage 的文件代码隐藏类
    ///</summary>
    public class AuthUserPage :  
        Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Auth.ViewModels.AuthUserViewModel>, IRequiresSessionState {

        public AuthUserPage() {
            AppRelativeVirtualPath = "~/Views/AuthUser/AuthUser.aspx";
        }

        /// <summary>
        /// Request validation is enabled only after the control tree is built. From then on,
        /// reading markup-like request values throws.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree();
            Request.ValidateInput();
        }

        private void BuildControlTree() {
            MasterPageFile = "/Views/Shared/AuthUser2.master";
            InitializeCulture();
            AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(BuildHead));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Content", new CompiledTemplateBuilder(BuildContent));
        }

        private void BuildHead(Control container) {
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
            output.Write("\n    ");
            Html.EnableClientValidation();
            // The id authEx is the one the closing script looks up to validate the form.
            using (Html.BeginForm("User", "Auth", FormMethod.Post, new { id = "authEx", @class = "calvanex-auth-users-background", autocomplete = "off" })) {
                // HiddenFor names the field ReturnUrl after the model expression and HTML-encodes
                // its value.
                output.Write(Html.HiddenFor(m => m.ReturnUrl));
                output.Write("\n\n        ");
                Html.RenderPartial("AuthUsersForm", Model);
            }
            // The button sits outside the form, so a click does not submit it. The script at the
            // end handles the click instead.
            output.Write("<div class=\"login-button-container-m\">\n        <button id=\"mobile-login-button\" class=\"calvanex-auth-users-form-login-button\">");
            output.Write(Calvanex.I18N.Calvanex.Auth.Continue);
            output.Write("</button>\n    </div>\n    <div class=\"background-m\"></div>\n\n    ");
            // The keyboard partial is rendered only when the model's DisplayVirtualKeyboard flag
            // is set.
            if (Model.DisplayVirtualKeyboard) {
                Html.RenderPartial("AuthKeyboard");
            }
            Platform.RenderExtensions("/calvanex/auth/aes");
            // The click handler cancels the default action and returns when $('#authEx').valid()
            // is false. Otherwise it calls authentication with the URL written below.
            output.Write("<script>\n        $(function () {\n            $('#mobile-login-button').on('click', function (event) {\n                event.preventDefault();\n                if (!$('#authEx').valid()) {\n                    return;\n                }\n                authentication('");
            // The generated URL is inserted as written, between single quotes, as the script
            // argument.
            output.Write(Url.Action("User", "AuthUser"));
            output.Write("');\n            });\n        });\n    </script>\n");
        }
    }
}
