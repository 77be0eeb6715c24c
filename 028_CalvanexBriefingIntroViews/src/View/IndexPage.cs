/*
 * Renders a popup view that loads `Model.BriefingLink` into an iframe and sizes that frame to the
 * browser window. It then lets the user post back either to View/Confirm (finish) or to
 * View/Select (back). The constructor sets the virtual path and, only for the first instance,
 * builds the shared file-dependency list in static fields. `FrameworkInitialize` then builds the
 * control tree, registering one template builder per master-page placeholder. Each builder only
 * attaches a render delegate, so all markup is written at render time from the
 * `SelectedBriefingViewModel`. The body script depends on the element ids emitted later in the
 * same template: finish-form, back-form, scorm-frame-wrapper and scorm-frame-loader.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Calvanex.Briefing.Intro.ViewModels;
using Calvanex.Core.Mvc;
using Calvanex.I18N.Calvanex.BriefingIntro;
using Calvanex.UI.Helpers;

namespace Calvanex.Briefing.Intro.Views.View {
    public class IndexPage : CalvanexViewPage<SelectedBriefingViewModel>, IRequiresSessionState, IHttpHandler {
        /// <summary>
        /// `__initialized` guards the one-time setup in the constructor, and `__fileDependencies`
        /// is filled there and read by every instance's `FrameworkInitialize`, so all instances
        /// share one dependency list.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;

        /// <summary>
        /// Backed by a static field, so a value set through any instance is seen by every instance
        /// of this page.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }

        protected HttpApplication ApplicationInstance {
            get {
                return Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// The explicit cast throws `InvalidCastException` when the configured profile object is
        /// not a `DefaultProfile`.
        /// </summary>
        protected DefaultProfile Profile {
            get {
                return (DefaultProfile)Context.Profile;
            }
        }

        public IndexPage() {
            // Set on every instance, before the early return, because the virtual path is
            // per-instance state while the dependency list is shared.
            AppRelativeVirtualPath = "~/Views/View/Index.aspx";
            if (__initialized)
                return;

            // The master page and the view markup become file dependencies of each instance in
            // `FrameworkInitialize`.
            __fileDependencies = GetWrappedFileDependencies(new[] { "/Views/Shared/Popup.master", "~/Views/View/Index.aspx" });
            __initialized = true;
        }

        private void __BuildControlTree(IndexPage __ctrl) {
            // The five template names added below are matched against content placeholders of this
            // master page.
            MasterPageFile = "/Views/Shared/Popup.master";
            InitializeCulture();
            this.AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(__BuildControl__bctrl_32));
            IParserAccessor parserAccessor = __ctrl;
            // These literals are the whitespace between content blocks, added as parsed children
            // of the page itself.
            parserAccessor.AddParsedSubObject(new LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_InitMetas", new CompiledTemplateBuilder(__BuildControl__bctrl_33));
            parserAccessor.AddParsedSubObject(new LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Js", new CompiledTemplateBuilder(this.__BuildControl_Content1));
            parserAccessor.AddParsedSubObject(new LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(__BuildControl__bctrl_34));
            parserAccessor.AddParsedSubObject(new LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(__BuildControl__bctrl_35));
        }

        private void __Render__bctrl_32(HtmlTextWriter __output, Control parameterContainer) {
            __output.Write("\n    ");
            // Only whitespace is written into the head placeholder; the work is setting the page
            // title from the localized Common resource.
            Page.Title = Common.PageTitle;
        }

        private void __BuildControl__bctrl_32(Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_32);
        }

        private void __Render__bctrl_33(HtmlTextWriter __output, Control parameterContainer) {
            __output.Write("\n    ");
            // The X-UA-Compatible entry gets `EmulationOfIe` only when `IsIspringScorm` is false;
            // otherwise the ViewData key is left as it was.
            if (Model.IsIspringScorm == false)
                ViewContext.ViewData["X-UA-Compatible"] = Model.EmulationOfIe;
        }

        private void __BuildControl__bctrl_33(Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_33);
        }

        private void __Render_Content1(HtmlTextWriter __output, Control parameterContainer) {
            __output.Write("\n    ");
            // The conditional-comment markers target the js-ie-lte8 extensions at IE 8 and
            // earlier.
            __output.Write("<!--[if lte IE 8]>");
            __output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/briefing-intro/user-layout/js-ie-lte8");
            __output.Write("<![endif]-->");
            __output.Write("    \n");
        }

        private void __BuildControl_Content1(Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render_Content1);
        }

        private void __Render__bctrl_34(HtmlTextWriter __output, Control parameterContainer) {
            __output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/briefing-intro/user-layout/css");
            // Page scrolling is switched off because the script sizes the frame to the window.
            __output.Write("<style type=\"text/css\">\n        body { overflow: hidden; }\n    </style>\n");
        }

        private void __BuildControl__bctrl_34(Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_34);
        }

        private void __Render__bctrl_35(HtmlTextWriter __output, Control parameterContainer) {
            // `resizeFrame` checks whether the framed document's top-level nodes include a comment
            // with exactly the fixed marker text. For responsive or marked content, the width is
            // the window width minus 2.5 button-bar widths minus 40px: a 1000px window with an
            // 80px bar gives 1000 - (200 + 40) = 760px. Otherwise it uses the framed document's
            // own outer size. The negative half-height top margin is truncated to an integer with
            // |0.
            __output.Write("\n    <script type=\"text/javascript\">\n        function doFinish(alternativeCourceName) {\n            if (alternativeCourceName)\n                $('#AlternativeCourceName').val(alternativeCourceName);\n            $('#finish-form').submit();\n        }\n\n        function goBack() { $('#back-form').submit(); }\n\n        function resizeFrame(frame, innerWrapper) {\n            var emtpySpacePixels = 40;\n            var frameNodes = $(\"iframe\").contents()[0].childNodes;\n            var isIspring = $(frameNodes).filter(function () {\n                return this.nodeType === 8 && this.nodeValue == \" Created with iSpring \";\n            }).length !== 0;\n\n            var buttonBar = innerWrapper.find('.touch-button-bar'),\n                loader = $('#scorm-frame-loader').hide();\n\n            var frameWindowHeight;\n            var frameWindowWidth;\n            var isResponsive = ('");
            // The C# bool prints as True or False, so the lower-cased comparison with 'true' turns
            // it into a client-side boolean.
            __output.Write(Model.IsResponsive);
            // Resizing is deferred with a zero timeout, both on frame load and on every window
            // resize. The src is assigned only after the load handler is attached, so the first
            // load is not missed.
            __output.Write("'.toLocaleLowerCase() === 'true');\n\n            if (isResponsive || isIspring) {\n                frameWindowWidth = $(window).width() - (buttonBar.outerWidth() * 2.5 + emtpySpacePixels);\n                frameWindowHeight = $(window).height() - emtpySpacePixels;\n            } else {\n                frameWindow = $(frame[0].contentDocument || frame[0].contentWindow.document);\n                frameWindowWidth = frameWindow.outerWidth() || frame[0].contentWindow.outerWidth;\n                frameWindowHeight = frameWindow.outerHeight() || frame[0].contentWindow.outerHeight;\n            }\n\n            innerWrapper.css({\n                width: frameWindowWidth,\n                height: frameWindowHeight,\n                marginTop: -(frameWindowHeight / 2) | 0\n            });\n\n            if (!isIspring) {\n                var distance = (buttonBar.offset().left - innerWrapper.offset().left) | 0,\n                minWidth = distance + (buttonBar.outerWidth() * 2);\n\n                $('body').css({\n                    'min-height': frameWindowHeight + 4 /*borders*/,\n                    'min-width': minWidth + 8 /*borders x2*/ + 32 /*empty space x2*/\n                });\n            }\n\n            frame.css({ width: '100%', height: '100%' });\n        }\n\n        $(document).ready(function() {\n            var frameWrapper = $('#scorm-frame-wrapper'),\n                innerWrapper = frameWrapper.find('.scorm-frame-inner-wrapper'),\n                frame = frameWrapper.find('iframe'),\n                frameSrc = frame[0].src,\n                resizeFrameWithZeroTimeout = function() {\n                    setTimeout(function() { resizeFrame(frame, innerWrapper.css('visibility', 'visible')); }, 0);\n                };\n\n            frame.on('load', resizeFrameWithZeroTimeout);\n            $(window).on('resize', resizeFrameWithZeroTimeout);\n\n            frame.attr('src', '");
            // `JavaScriptStringEncode` escapes the link for the single-quoted JavaScript literal
            // it sits in.
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.BriefingLink));
            // A second load handler hooks the inner boardFrame element, if there is one. A click
            // whose target's parent has id finish-course calls `doFinish` with that parent's
            // data-altname, or with an empty string.
            __output.Write("');\n            \n            $('iframe').on('load', function () {\n                var boardFrame = $('iframe')[0].contentWindow.document.getElementById('boardFrame');\n                if (boardFrame) {\n                    boardFrame.onclick = function (event) {\n                        if (event.target.parentElement && event.target.parentElement.id === 'finish-course') {\n                            var alternativeCourceName = $(event.target.parentElement).data(\"altname\") || '';\n                            doFinish(alternativeCourceName);\n                        }\n                    }\n                }\n            });\n        });\n    </script>\n        \n    ");
            // finish-form posts the model back to View/Confirm. `doFinish` writes into
            // `#AlternativeCourceName`, which works because `HiddenFor` takes the id from the
            // property name.
            using (Html.BeginForm("Confirm", "View", FormMethod.Post, new { id = "finish-form", autocomplete = "off" })) {
                __output.Write(Html.HiddenFor<SelectedBriefingViewModel, int>(m => m.EmployeeId));
                __output.Write("\n        ");
                __output.Write(Html.HiddenFor(m => m.BriefingId));
                __output.Write("\n        ");
                __output.Write(Html.HiddenFor(m => m.BriefingLink));
                __output.Write("\n        ");
                __output.Write(Html.HiddenFor(m => m.LoginId));
                __output.Write("\n        ");
                __output.Write(Html.HiddenFor(m => m.AlternativeCourceName));
                __output.Write("\n        ");
                __output.Write(Html.HiddenFor(m => m.DisableCamera));
                __output.Write("\n        ");
                __output.Write(Html.HiddenFor(m => m.BriefingBeginDate));
                __output.Write("\n    ");
            }
            // back-form carries only `EmployeeId` and `LoginId` to View/Select, plus the fixed
            // RedirectIfNo and RedirectIfSingle flags set to true.
            using (Html.BeginForm("Select", "View", FormMethod.Post, new { id = "back-form", autocomplete = "off" })) {
                __output.Write(Html.HiddenFor<SelectedBriefingViewModel, int>(m => m.EmployeeId));
                __output.Write("\n        ");
                __output.Write(Html.HiddenFor(m => m.LoginId));
                __output.Write("\n        <input type=\"hidden\" name=\"RedirectIfNo\" value=\"true\" />\n        <input type=\"hidden\" name=\"RedirectIfSingle\" value=\"true\" />\n    ");
            }
            // The loader image stays visible until `resizeFrame` hides it after the frame loads.
            __output.Write("<div id=\"scorm-frame-loader\">\n        <img src=\"");
            __output.Write(Url.Content("~/Content/Images/briefing-intro-loader.gif"));
            // The inner wrapper starts hidden and is made visible by the deferred resize, so the
            // frame is not shown at its unsized dimensions.
            __output.Write("\" />\n    </div>\n\n    <div id=\"scorm-frame-wrapper\">\n        <div class=\"scorm-frame-inner-wrapper\" style=\"visibility:hidden;\">\n            <iframe scrolling=\"no\" frameBorder=\"0\"></iframe>\n            <div class=\"touch-button-bar\">\n                <div class=\"touch-button touch-button-home\" onclick=\"goBack();\" title='");
            __output.Write(Common.Title);
            __output.Write("'></div>\n                ");
            // Without this button, `doFinish` is reached only through the finish-course click
            // inside the framed content.
            if (Model.DisplayBriefingPassedButton) {
                __output.Write("<div class=\"touch-button touch-button-finish\" onclick=\"doFinish();\" title='");
                __output.Write(Common.BriefingFinish);
                __output.Write("'></div>\n                ");
            }
            __output.Write("</div>\n        </div>        \n    </div>\n            \n");
        }

        private void __BuildControl__bctrl_35(Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_35);
        }

        /// <summary>
        /// The control tree is built after the base initialisation and the string resource pointer,
        /// and the shared dependencies are added after it.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
            AddWrappedFileDependencies(__fileDependencies);
            // Turns on request validation, so later reads of form, query string or cookie values
            // throw for input ASP.NET considers potentially dangerous.
            Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value identifying this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1276408172;
        }
    }
}
