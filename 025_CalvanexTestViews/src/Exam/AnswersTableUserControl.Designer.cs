namespace Calvanex.Test.Views.Exam {
    using System;
    
    
    /// <summary>
    ///AnswersTableUserControl
    ///</summary>
    public class AnswersTableUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Test.ViewModels.RenderResultViewModel> {
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        /// <summary>
        ///AnswersTableUserControl Constructor
        ///</summary>
        public AnswersTableUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Exam/AnswersTable.ascx";
        }
        
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        ///ApplicationInstance auto-generated property.
        ///</summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        ///Profile auto-generated property.
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("<div class=\"table answers-table\">\n\t");
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(this.Html)), "AnswersBody");
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(this.Html)), "BriefingModalWindow");
            __output.Write("</div>\n<script type=\"text/javascript\">$(function() { $('.table').table() });</script>");
        }

        private void __BuildControlTree(AnswersTableUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(__RenderTree);
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
