/*
 * Renders a reminder screen under the BriefingIntroUser master: a logo partial, the localized
 * DontForget text, an image and a form posting to View/Select. The form carries the
 * `SelectBriefingViewModel`'s `EmployeeId`, `RedirectIfNo`, `AutoSelectIfSingle` and `LoginId`
 * values. The constructor records the file dependencies once through static fields, and
 * `FrameworkInitialize` builds a single content template whose render delegate writes all the
 * markup. The form is submitted either by its button or automatically by a timer.
 */
using System;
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

namespace Calvanex.Briefing.Intro.Views.View {
    public class PutASignPage : CalvanexViewPage<SelectBriefingViewModel>, IRequiresSessionState, IHttpHandler {
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;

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

        protected DefaultProfile Profile {
            get {
                return (DefaultProfile)Context.Profile;
            }
        }

        public PutASignPage() {
            // Assigned per instance; only the first constructed instance builds the shared
            // dependency list.
            AppRelativeVirtualPath = "~/Views/View/PutASign.aspx";
            if (__initialized)
                return;

            __fileDependencies = GetWrappedFileDependencies(new[] { "/Views/Shared/BriefingIntroUser.master", "~/Views/View/PutASign.aspx" });
            __initialized = true;
        }

        private void __BuildControlTree(PutASignPage __ctrl) {
            MasterPageFile = "/Views/Shared/BriefingIntroUser.master";
            InitializeCulture();
            this.AddContentTemplate("Calvanex_BriefingIntroUser_Content", new CompiledTemplateBuilder(__BuildControl__bctrl_37));
            IParserAccessor parserAccessor = __ctrl;
            // Whitespace literal added as a parsed child of the page, outside the single content
            // template.
            parserAccessor.AddParsedSubObject(new LiteralControl("\t\n\n\n"));
        }

        private void __Render__bctrl_37(HtmlTextWriter __output, Control parameterContainer) {
            // The timer starts on DOM ready and calls redirect after 20000 ms, so the user is sent
            // to Select after 20 seconds even without pressing the button.
            __output.Write("\n    <script type=\"text/javascript\">\n        function redirect() { $('#select-form').submit(); }\n\n        $(function() {\n            setTimeout(redirect, 20000);\n        });\n    </script>\n    <style>\n        .calvanex-form {\n            text-align: center;\n            padding-top: 160px;\n        }\n\n        .header-text {\n            font-family: Roboto;\n            font-size: 24px;\n            font-weight: normal;\n            font-stretch: normal;\n            font-style: normal;\n            line-height: 1.33;\n            letter-spacing: normal;\n            text-align: center;\n            padding-bottom: 40px;\n        }\n\n        #briefing-intro-dont-forget-container #briefing-intro-logo {\n            margin-bottom: 40px;\n        }\n    </style>\n\n    <div id=\"briefing-intro-dont-forget-container\">\n        ");
            Html.RenderPartial("CalvanexBriefingIntroLogo");
            __output.Write("<div class=\"header-text\">");
            __output.Write(Common.DontForget);
            __output.Write("</div>\n        <img src=\"");
            __output.Write(Url.Content("~/Content/Images/briefing-intro-put-a-sign.gif"));
            __output.Write("\" />\n    </div>\n\n    ");
            // `RedirectIfNo` and `AutoSelectIfSingle` are posted back with whatever values the
            // model arrived with.
            using (Html.BeginForm("Select", "View", FormMethod.Post, new { id = "select-form", autocomplete = "off" })) {
                __output.Write(Html.HiddenFor<SelectBriefingViewModel, int>(m => m.EmployeeId));
                __output.Write("\n        ");
                __output.Write(Html.HiddenFor(m => m.RedirectIfNo));
                __output.Write("\n        ");
                __output.Write(Html.HiddenFor(m => m.AutoSelectIfSingle));
                __output.Write("\n        ");
                __output.Write(Html.HiddenFor(m => m.LoginId));
                // The button has no type attribute, so inside this form it acts as a submit button
                // and posts the same form the timer would.
                __output.Write("\n        <div class=\"calvanex-form\">\n            <button id=\"submit\" class=\"btn calvanex-button-alternative\">");
                __output.Write(Common.DoFinish);
                __output.Write("</button>\n        </div>\n    ");
            }
        }

        private void __BuildControl__bctrl_37(Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_37);
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
            AddWrappedFileDependencies(__fileDependencies);
            // Enables request validation, so later reads of request collections throw on values
            // ASP.NET flags as potentially dangerous.
            Request.ValidateInput();
        }

        public override int GetTypeHashCode() {
            return 647573388;
        }
    }
}
