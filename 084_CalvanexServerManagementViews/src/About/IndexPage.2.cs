/*
 * Renders the About page as an MVC view page bound to an AboutViewModel, placed inside the shared
 * ServerManagement master page. The constructor records the page's virtual path and, on first
 * construction, stores the wrapped file dependencies in a static field. FrameworkInitialize then
 * builds the control tree, which attaches one content template. That template's render delegate
 * writes a heading and a table of program version, workplace counts, organisation and expiry date
 * taken from the model.
 */
namespace Calvanex.ServerManagement.Views.About
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using Calvanex.Core.Mvc;
    using Calvanex.ServerManagement.ViewModels;
    
    
    /// <summary>
    /// IRequiresSessionState gives requests to this page read-write session access, and
    /// IHttpHandler lets the page serve the request itself.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ServerManagement.ViewModels.AboutViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        #line hidden
        
        /// <summary>
        /// Set once the dependency list has been computed; because it is static, that work runs
        /// once per page type rather than once per request.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency list shared by every instance and attached to each one in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/About/Index.aspx";
            if ((@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[] {
                        "/Views/Shared/ServerManagement.master",
                        "~/Views/About/Index.aspx"};
                IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                IndexPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Backed by a static field, so a value set through one instance is seen by every instance
        /// of this page.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return IndexPage.@__autoHandlers;
            }
            set {
                IndexPage.@__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Points the page at the master file and registers a single content template. The name
        /// passed must match a content placeholder in that master for the table to appear. The
        /// template builder calls __BuildControl__bctrl_1, which only installs __Render__bctrl_1 as
        /// the render delegate.
        /// </summary>
        private System.Web.UI.TemplateControl @__BuildControlTree(IndexPage @__ctrl) {
            @__ctrl.MasterPageFile = "/Views/Shared/ServerManagement.master";
            this.InitializeCulture();
            @__ctrl.AddContentTemplate("Calvanex_ServerManagement_Content", new System.Web.UI.CompiledTemplateBuilder(@__ctrl.@__BuildControl__bctrl_1));
            return @__ctrl;
        }
        
        private void @__Render__bctrl_1(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n\n\t<h1>");
            @__output.Write(Calvanex.ServerManagement.I18N.About.AboutTitle);
            @__output.Write("</h1>\t\n\n\t<div class=\"block\">\n\t\t<table class=\"form-table\">\n\t\t\t<t" +
                    "r class=\"first\">\t \n\t\t\t\t<th>Версия программного комплекса:</th>\n\t\t\t\t<td>");
            @__output.Write(Model.ProgrammVersion);
            @__output.Write("</td>\n\t\t\t</tr>\n            <tr>\n\t\t\t\t<th>Количество рабочих мест:" +
                    "</th>\n\t\t\t\t<td>");
            @__output.Write(Model.FullAmountOfTerminals);
            @__output.Write("</td>\n\t\t\t</tr>\n            <tr>\n\t\t\t\t<th>Использовано рабочих мест:" +
                    "</th>\n\t\t\t\t<td>");
            @__output.Write(Model.AmountOfEngagedTerminals);
            @__output.Write("</td>\n\t\t\t</tr>\n\t\t\t<tr>\n\t\t\t\t<th>Организация:</th>\n\t\t\t\t<td>");
            @__output.Write(Model.CompanyName);
            @__output.Write("</td>\n\t\t\t</tr>\n\n            ");
 // Both branches print LicenseExpires in a row marked last, so the table always ends with exactly
 // one last row; only the label text differs between the subscription and non-subscription cases.
 if(Model.IsSubscription){ 
            @__output.Write("<tr class=\"last\">\n\t\t\t\t\t<th>Дата окончания подписки:</th>\n\t\t\t\t\t" +
                    "<td>");
            @__output.Write(Model.LicenseExpires);
            @__output.Write("</td>\n\t\t\t\t</tr>\n            ");
} else { 
            @__output.Write("<tr class=\"last\">\n\t\t\t\t\t<th>Дата окончания обслуживания:</th>\n\t\t\t\t" +
                    "\t<td>");
            @__output.Write(Model.LicenseExpires);
            @__output.Write("</td>\n\t\t\t\t</tr>\n\t\t\t");
}
            @__output.Write("</table>\n\t</div>\n");
        }
        
        private void @__BuildControl__bctrl_1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_1));
        }
        
        /// <summary>
        /// Runs the base setup first, then builds the control tree, and finally attaches the
        /// dependencies computed in the constructor, tying the page to both the master file and its
        /// own markup file.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(IndexPage.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed constant instead of deriving one at run time.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1143037559;
        }
    }
}
