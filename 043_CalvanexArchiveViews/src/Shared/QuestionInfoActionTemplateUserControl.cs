/*
 * Supplies the question-info pieces that the answers table relies on. It writes an empty
 * question-dialog container with a localized title and a script that stores the ResultQuestionInfo
 * action URL on window.Archive. It also writes a text/html template with id question-info-action,
 * which AttemptResultsHistoryTemplate_doT names as its row action. The anchor in that template
 * calls Archive.showQuestionInfo on click. Output comes from __RenderTree, installed as the render
 * delegate by FrameworkInitialize through __BuildControlTree.
 */
#pragma warning disable 1591

namespace Calvanex.Archive.Views.Shared {
    
    public class QuestionInfoActionTemplateUserControl : System.Web.Mvc.ViewUserControl {
        
        private static bool __initialized;
        
        private static object __stringResource;

        /// <summary>
        /// Static backing store for AutoHandlers, shared by every instance.
        /// </summary>
        private static int __autoHandlers;

        public QuestionInfoActionTemplateUserControl() {
            // Ties the instance to its .ascx virtual path, which the control uses when resolving
            // paths relative to itself; the static flag is set only on first construction.
            this.AppRelativeVirtualPath = "~/Views/Shared/QuestionInfoActionTemplate.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Direct cast: a profile object of another type throws InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Writes the dialog container, then the URL script, then the action template, in that
        /// order.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
#line 1 "PLATFORM/TestingPlatform.Archive.Views/Shared/QuestionInfoActionTemplate.ascx"
__output.Write("<div title=\"");

#line default
#line hidden
#line 1 "PLATFORM/TestingPlatform.Archive.Views/Shared/QuestionInfoActionTemplate.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.QuestionInfoTitle);

#line default
#line hidden
#line 1 "PLATFORM/TestingPlatform.Archive.Views/Shared/QuestionInfoActionTemplate.ascx"
// The question-dialog div is written with no content; only its title is filled, from
// QuestionInfoTitle. The script that follows assigns to window.Archive, so that object must
// already exist in the browser.
__output.Write("\" id=\"question-dialog\"></div>\r\n<script type=\"text/javascript\">window.Archive.questionInfoUrl = \'");

#line default
#line hidden
#line 2 "PLATFORM/TestingPlatform.Archive.Views/Shared/QuestionInfoActionTemplate.ascx"
// Unlike the print URLs in the other views, no area route value is passed for ResultQuestionInfo.
__output.Write(this.Url.Action("ResultQuestionInfo", "Archive"));

#line default
#line hidden
#line 2 "PLATFORM/TestingPlatform.Archive.Views/Shared/QuestionInfoActionTemplate.ascx"
// Because its type is text/html, the browser does not run this script block; the element only
// holds markup for templates to reuse, found by its id question-info-action.
__output.Write("\';</script>\r\n\r\n<script id=\"question-info-action\" type=\"text/html\">\r\n\t<a href=\"#\" class=\"icon icon-info action\" title=\"");

#line default
#line hidden
#line 4 "PLATFORM/TestingPlatform.Archive.Views/Shared/QuestionInfoActionTemplate.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.QuestionInfoTitle);

#line default
#line hidden
#line 4 "PLATFORM/TestingPlatform.Archive.Views/Shared/QuestionInfoActionTemplate.ascx"
__output.Write("\" data-bind=\"click: Archive.showQuestionInfo\"></a>\r\n</script>\t");

#line default
#line hidden
        }
        
        private void __BuildControlTree(QuestionInfoActionTemplateUserControl __ctrl) {
            // With this delegate installed, rendering the control calls __RenderTree.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the string-resource pointer is set, then the
            // render delegate is installed.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
