/*
 * Renders a "briefing disabled" notice inside the BriefingIntroUser master page, using the same
 * construction and FrameworkInitialize sequence as ConfirmPage but with no model. The content
 * shows the logo partial and a localized heading. Its script sends the browser to the Splash
 * controller's Index action on any click, or after 20 seconds.
 */
namespace Calvanex.Briefing.Intro.Views.View
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    using Calvanex.Core.Mvc;

    using BriefingIntroStrings = global::Calvanex.I18N.Calvanex.BriefingIntro;

    public class DisabledPage : CalvanexViewPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Static, so the wrapped dependency list below is built only by the first instance
        /// constructed.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        private static int __autoHandlers;

        public DisabledPage()
        {
            this.AppRelativeVirtualPath = "~/Views/View/Disabled.aspx";
            if (!__initialized)
            {
                // Lists the master page and this view's own file as the page's dependencies.
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/BriefingIntroUser.master";
                dependencies[1] = "~/Views/View/Disabled.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

#pragma warning disable 618

        [Obsolete]
        protected override int AutoHandlers
        {
            set
            {
                __autoHandlers = value;
            }
            get
            {
                return __autoHandlers;
            }
        }

#pragma warning restore 618

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void __BuildControlTree(DisabledPage __ctrl)
        {
            this.MasterPageFile = "/Views/Shared/BriefingIntroUser.master";

            this.InitializeCulture();

            // Maps the master's content placeholder to a template rendered by __Render__bctrl_30.
            this.AddContentTemplate("Calvanex_BriefingIntroUser_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_30)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n\n"));
        }

        private void __Render__bctrl_30(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    <script type=\"text/javascript\">\n        function redirect() { window.locati" +
                    "on = \'");
            // The empty area keeps the generated URL from inheriting the current request's area,
            // so it targets the root Splash/Index route.
            __output.Write(Url.Action("Index", "Splash", new { area = string.Empty }));
            // The handler is bound on document, so a click anywhere redirects at once; otherwise
            // setTimeout redirects after 20000 ms, which is 20 seconds.
            __output.Write("\'; }\n\n        $(function() {\n            $(document).on(\'click\', functio" +
                    "n() { redirect() });\n\n            setTimeout(redirect, 20000);\n        });\n    <" +
                    "/script>\n\n    <div id=\"briefing-intro-disable-container\">\n        ");
            Html.RenderPartial("CalvanexBriefingIntroLogo");
            __output.Write("<h1>");
            __output.Write(BriefingIntroStrings.Common.BriefingDisabled);
            __output.Write("</h1>\n    </div>\n");
        }

        private void __BuildControl__bctrl_30(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_30));
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Turns on request validation for form, query string and cookie values read after this
            // point, once the control tree and dependencies are in place.
            this.Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            return 1703195999;
        }
    }
}
