namespace Calvanex.Views.Layout {
    
    
    public class VersionFooterUserControl : Calvanex.Web.Controllers.Learning.IntegratableUserControl<Calvanex.Models.FooterViewModel> {
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;
        public VersionFooterUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Layout/VersionFooter.ascx";
            if ((global::Calvanex.Views.Layout.VersionFooterUserControl.__initialized == false)) {
                global::Calvanex.Views.Layout.VersionFooterUserControl.__initialized = true;
            }
        }
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Views.Layout.VersionFooterUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Views.Layout.VersionFooterUserControl.__autoHandlers = value;
            }
        }
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
__output.Write(global::System.Web.Mvc.Html.InputExtensions.HiddenFor<global::Calvanex.Models.FooterViewModel, string>(this.Html, ((global::System.Linq.Expressions.Expression<global::System.Func<global::Calvanex.Models.FooterViewModel, string>>)(m => m.ProgrammVersion)), ((object)(new { id = "programm-number-id" }))));
__output.Write("\n<span id=\"footer-id\" class=\"text-footer-color\" value=\"VersionNumber\"></span>");
        }
        private void __BuildControlTree(global::Calvanex.Views.Layout.VersionFooterUserControl __ctrl) {
__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderTree));
        }
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Views.Layout.VersionFooterUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
