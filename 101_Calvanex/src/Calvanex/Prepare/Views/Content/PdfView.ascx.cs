/*
 * Writes a complete HTML page hosting a PDF viewer. The page has a head with the stylesheet and
 * locale resource, a toolbar, the viewer container, and hidden error, password and print overlays.
 * Toolbar tooltips and captions come from the Documents resource strings; each button writes its
 * string twice, once as the title attribute and once as span text. The overlays keep fixed English
 * text tagged with data-l10n-id keys. The model is not read while rendering. The complete button
 * calls finishPreparation on window.parent, so the page relies on a parent window that defines
 * that function.
 */
namespace Calvanex.Prepare.Views.Content
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Prepare.ViewModels;
    using Core.Mvc;
    using Calvanex.UI.Helpers;
    
    public class PdfViewUserControl : CalvanexViewUserControl<ContentShowDocsViewModel>
    {
        public PdfViewUserControl()
        {
            // Associates the class with its .ascx path; the static flag is set once, by the first
            // instance.
            AppRelativeVirtualPath = "~/Views/Content/PdfView.ascx";
            if (!__initialized)
            {
                __initialized = true;
            }
        }
        private static Boolean __initialized;
        private static object __stringResource;
        
        /// <summary>
        /// The value lives in a static field, so all instances share it.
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
                // A profile of any other type makes this cast throw InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            // The output starts at the html element itself rather than a fragment, so this control
            // forms an entire standalone document, for example the content of a frame.
            __output.Write("<html dir=\"ltr\" mozdisallowselectionprint>\n  <head>\n    <meta charset=\"utf-8\">\n    <meta name=\"viewport\" content=\"width=device-width, initial-scale=1, maximum-scale=1\">\n    <meta name=\"google\" content=\"notranslate\">\n    <meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\">\n    <title>PDF.js viewer</title>\n\n    <link rel=\"stylesheet\" href=\"/Content/Pdf/viewer.css\">\n\n    ");
            // Called at this exact point in the head, after the stylesheet link has been written
            // and before the locale resource link. Moving the call changes its position relative
            // to both.
            this.Platform.RenderExtensions("/calvanex/pdf/js");
            // The locale.properties file is linked as an application/l10n resource. The body
            // starts with the loadingInProgress class on a white background.
            __output.Write("\n    <!-- This snippet is used in production (included from viewer.html) --><link rel=\"resource\" type=\"application/l10n\" href=\"/Content/Pdf/locale/locale.properties\">\n  </head>\n\n  <body tabindex=\"1\" class=\"loadingInProgress\" style=\"background: #fff;\">\n    <div id=\"outerContainer\">\n      <div id=\"mainContainer\">\n        <div class=\"toolbar\">\n          <div id=\"toolbarContainer\">\n            <div id=\"toolbarViewer\">\n              <div id=\"toolbarViewerLeft\">\n                <button id=\"presentationMode\" class=\"toolbarButton presentationMode hiddenLargeView presentationMode-in\" title=\"");
            // The presentation-mode button has the hiddenLargeView class; its title and caption
            // both come from one resource string.
            __output.Write(I18N.Calvanex.Documents.PresentationMode);
            __output.Write("\" tabindex=\"31\">\n                  <span>");
            __output.Write(I18N.Calvanex.Documents.PresentationMode);
            // Zoom out and zoom in sit together inside a splitToolbarButton group, with tab order
            // 21 and 22.
            __output.Write("</span>\n                </button>\n                  \n                <div class=\"splitToolbarButton\">\n                  <button id=\"zoomOut\" class=\"toolbarButton zoomOut\" title=\"");
            __output.Write(I18N.Calvanex.Documents.ZoomOut);
            __output.Write("\" tabindex=\"21\">\n                    <span>");
            __output.Write(I18N.Calvanex.Documents.ZoomOut);
            __output.Write("</span>\n                  </button>\n                  \n                  <button id=\"zoomIn\" class=\"toolbarButton zoomIn\" title=\"");
            __output.Write(I18N.Calvanex.Documents.ZoomIn);
            __output.Write("\" tabindex=\"22\">\n                    <span>");
            __output.Write(I18N.Calvanex.Documents.ZoomIn);
            // The middle toolbar holds only the complete button. Outside a frame, window.parent is
            // the page itself, so the click then needs finishPreparation defined on this page.
            __output.Write("</span>\n                  </button>\n                </div>\n              </div>\n            \n              <div id=\"toolbarViewerMiddle\">\n                <button id=\"complete-pdf-document\" class=\"\" title=\"");
            __output.Write(I18N.Calvanex.Documents.Complete);
            __output.Write("\" tabindex=\"22\" onclick=\"window.parent.finishPreparation();\">\n                    <span>");
            __output.Write(I18N.Calvanex.Documents.Complete);
            __output.Write("</span>\n                 </button>\n              </div>\n\n              <div id=\"toolbarViewerRight\">\n                  <div class=\"splitToolbarButton hiddenSmallView\">\n                  <button class=\"toolbarButton\" title=\"");
            // Previous and next form a group marked hiddenSmallView, with tab order 13 and 14.
            __output.Write(I18N.Calvanex.Documents.Previous);
            __output.Write("\" id=\"previous\" tabindex=\"13\">\n                    <span>");
            __output.Write(I18N.Calvanex.Documents.Previous);
            __output.Write("</span>\n                  </button>\n                  \n                  <button class=\"toolbarButton pageDown\" title=\"");
            __output.Write(I18N.Calvanex.Documents.Next);
            __output.Write("\" id=\"next\" tabindex=\"14\">\n                    <span class=\"navbar-icon doc-show-next\">");
            __output.Write(I18N.Calvanex.Documents.Next);
            // The page-number field and page-count label are present but inside a display:none
            // div; the field starts at 1 with a minimum of 1. The rest is static: a four-item
            // context menu, the viewer container, an error panel hidden by default, and an overlay
            // container that starts hidden. The overlay container holds a password dialog and a
            // print-progress dialog whose bar runs from 0 to 100.
            __output.Write("</span>\n                  </button>\n                </div>\n                <div style=\"display: none;\">\n                  <input type=\"number\" id=\"pageNumber\" class=\"toolbarField pageNumber\" title=\"Page\" value=\"1\" size=\"4\" min=\"1\" tabindex=\"15\">\n                 <span id=\"numPages\" class=\"toolbarLabel\"></span>\n                </div>\n              </div>\n\n              \n            </div>\n            <div id=\"loadingBar\">\n              <div class=\"progress\">\n                <div class=\"glimmer\">\n                </div>\n              </div>\n            </div>\n          </div>\n        </div>\n\n        <menu type=\"context\" id=\"viewerContextMenu\">\n          <menuitem id=\"contextFirstPage\" label=\"First Page\"></menuitem>\n          <menuitem id=\"contextLastPage\" label=\"Last Page\"></menuitem>\n          <menuitem id=\"contextPageRotateCw\" label=\"Rotate Clockwise\"></menuitem>\n          <menuitem id=\"contextPageRotateCcw\" label=\"Rotate Counter-Clockwise\"></menuitem>\n        </menu>\n\n        <div id=\"viewerContainer\" tabindex=\"0\">\n          <div id=\"viewer\" class=\"pdfViewer\"></div>\n        </div>\n\n        <div id=\"errorWrapper\" hidden='true'>\n          <div id=\"errorMessageLeft\">\n            <span id=\"errorMessage\"></span>\n            <button id=\"errorShowMore\" data-l10n-id=\"error_more_info\">\n              More Information\n            </button>\n            <button id=\"errorShowLess\" data-l10n-id=\"error_less_info\" hidden='true'>\n              Less Information\n            </button>\n          </div>\n          <div id=\"errorMessageRight\">\n            <button id=\"errorClose\" data-l10n-id=\"error_close\">\n              Close\n            </button>\n          </div>\n          <div class=\"clearBoth\"></div>\n          <textarea id=\"errorMoreInfo\" hidden='true' readonly=\"readonly\"></textarea>\n        </div>\n      </div> <!-- mainContainer -->\n\n      <div id=\"overlayContainer\" class=\"hidden\">\n        <div id=\"passwordOverlay\" class=\"container hidden\">\n          <div class=\"dialog\">\n            <div class=\"row\">\n              <p id=\"passwordText\" data-l10n-id=\"password_label\">Enter the password to open this PDF file:</p>\n            </div>\n            <div class=\"row\">\n              <input type=\"password\" id=\"password\" class=\"toolbarField\">\n            </div>\n            <div class=\"buttonRow\">\n              <button id=\"passwordCancel\" class=\"overlayButton\"><span data-l10n-id=\"password_cancel\">Cancel</span></button>\n              <button id=\"passwordSubmit\" class=\"overlayButton\"><span data-l10n-id=\"password_ok\">OK</span></button>\n            </div>\n          </div>\n        </div>\n        <div id=\"printServiceOverlay\" class=\"container hidden\">\n          <div class=\"dialog\">\n            <div class=\"row\">\n              <span data-l10n-id=\"print_progress_message\">Preparing document for printing…</span>\n            </div>\n            <div class=\"row\">\n              <progress value=\"0\" max=\"100\"></progress>\n              <span data-l10n-id=\"print_progress_percent\" data-l10n-args='{ \"progress\": 0 }' class=\"relative-progress\">0%</span>\n            </div>\n            <div class=\"buttonRow\">\n              <button id=\"printCancel\" class=\"overlayButton\"><span data-l10n-id=\"print_progress_close\">Cancel</span></button>\n            </div>\n          </div>\n        </div>\n      </div>  <!-- overlayContainer -->\n\n    </div> <!-- outerContainer -->\n    <div id=\"printContainer\"></div>\n  </body>\n</html>"
            );
        }
        private void __BuildControlTree(PdfViewUserControl __ctrl) {
            // The delegate routes rendering of this control to __RenderTree.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderTree));
        }
        protected override void FrameworkInitialize() {
            // Base initialization runs before the render delegate is set, so the delegate is in
            // place once setup ends.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
