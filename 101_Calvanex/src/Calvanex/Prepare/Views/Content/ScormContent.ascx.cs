/*
 * Renders a static panel for the preparation module: a heading from the resources, a fit-in area
 * and a start-course button. No model data is read. The #scorm-text span is written empty, and the
 * button has no handler in this markup; both are reachable only by their ids. Setup follows the
 * usual order: the constructor fixes the virtual path, and FrameworkInitialize installs
 * __RenderTree as the render delegate.
 */
namespace Calvanex.Prepare.Views.Content
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Prepare.ViewModels;
    using Web.Controllers.Learning;
    using Core.Mvc;

    public class ScormContentUserControl : CalvanexViewUserControl<ContentShowDocsViewModel>
    {
        public ScormContentUserControl()
        {
            // Fixes the view's virtual path; the static flag is raised by the first construction
            // only.
            AppRelativeVirtualPath = "~/Views/Content/ScormContent.ascx";
            if (!__initialized)
            {
                __initialized = true;
            }
        }
        private static Boolean __initialized;
        private static object __stringResource;
        
        /// <summary>
        /// A static backing field makes this value common to every instance.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }
        private static int __autoHandlers;
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Throws InvalidCastException if Context.Profile is not a DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("<div id=\"scorm-content\" class=\"full-height\">\n    <div class=\"right-scorm-container\">\n        <div class=\"right-scorm-head-content-container\">\n            <div class=\"right-scorm-head right-scorm-head-background\">\n                <span>");
            __output.Write(I18N.Calvanex.Prepare.PreparationModule);
            // The outer div uses display:table at full height, and its table-cell child uses
            // vertical-align:middle. Together they center the fit-in text vertically within the
            // content area.
            __output.Write("</span>\n            </div>\n            <div id=\"scorm-fitin-container\" class=\"right-scorm-content\">\n                <div style=\"display: table; height: 100%;\">\n                    <div style=\"display: table-cell; vertical-align: middle;\">\n                        <div id=\"scorm-fitin-text\">\n                            <span id=\"scorm-text\"></span>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n        <div class=\"right-scorm-bottom-container\">\n            <button id=\"start-course-button\">");
            __output.Write(I18N.Calvanex.Prepare.StartLearning);
            // The start button is written with only its id and the StartLearning caption.
            __output.Write("</button>\n        </div>\n    </div>\n</div>");
        }
        private void __BuildControlTree(ScormContentUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderTree));
        }
        protected override void FrameworkInitialize() {
            // Base initialization must finish first; then the render delegate takes over output
            // for this control.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
