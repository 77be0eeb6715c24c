namespace Calvanex.Exam.Views.LmsIntegration
{
    using System;
	using System.Web;
    using System.Web.Mvc;
	using System.Web.UI;

    /// <summary>
    /// View of 'Splash' page of integrable Exam application.
    /// </summary>
    public class SplashUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationViewModel>
    {
        /// <summary>
        /// Shortcuts that read the current HttpContext on every access; Profile casts
        /// Context.Profile to DefaultProfile on each call.
        /// </summary>
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

        public SplashUserControl()
        {
            AppRelativeVirtualPath = "~/Views/LmsIntegration/Splash.ascx";
            // The static flag is set by the first instance in the AppDomain; nothing else happens
            // inside the block.
            if (!__initialized)
            {
                __initialized = true;
            }
        }

        /// <summary>
        /// Reads and writes a static field, so a value set through one instance is seen by every
        /// instance of this control.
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

        /// <summary>
        /// Writes the page in one fixed sequence of literal markup, computed logo URL and localized
        /// strings. Each value is written as given, with no encoding step in this method. The
        /// closing script looks up elements by the ids exam-link and prepare-link, so those ids
        /// must stay in the markup above it.
        /// </summary>
        private void __RenderTree(HtmlTextWriter __output, Control parameterContainer)
        {
            __output.Write("<div id=\"cluster-splash-factoy\">\n    <div class=\"picture\"></div>\n</div>\n\n<center id=\"cluster-splash-wrapper\">\n    <div class=\"system-logo lms-integration-context\">\n        <img src=\"");
            // The logo URL is built from Model.CalvanexPath, so the image is resolved against the
            // exam module's own location.
            __output.Write(Calvanex.Core.Extensibility.StaticHelper.VersionSuffixedContent(Url, "~/Content/Images/logo.gif", Model.CalvanexPath));
            __output.Write("\" alt=\"\" />\n    </div>\n    <div class=\"lms-nodes-menu-wrapper\">\n         <div id=\"nodes-menu-wrapper\">\n             <div id=\"nodes-menu-container\">\n                 <a id=\"exam-link\" href=\"#\" class=\"node-section-link\">\n                     <div class=\"node-section-icon section-icon-exam\"></div>\n                     <div class=\"node-section-text\">");
            // Localized label for the exam link; PrepareTitle below labels the preparation link
            // the same way.
            __output.Write(I18N.Calvanex.Exam.ExamTitle);
            __output.Write("</div>\n                 </a>\n                 <a id=\"prepare-link\" href=\"#\" target=\"_blank\" class=\"node-section-link\">\n                     <div class=\"node-section-icon section-icon-prep\"></div>\n                     <div class=\"node-section-text\">");
            __output.Write(I18N.Calvanex.Exam.PrepareTitle);
            __output.Write("</div>\n                 </a>\n                 <div style=\"clear: both;\"></div>\n             </div>\n         </div>\n    </div>\n</center>\n\n<div id=\"copyright\">\n    <span>");
            __output.Write(I18N.Core.CompanyInfo.Name);
            // In the script, an empty suspend_data string yields false before any parsing;
            // otherwise the flag is true only when preliminaryExamObjective exists and its
            // successStatus is exactly 'passed'. For example,
            // {"preliminaryExamObjective":{"successStatus":"passed"}} gives true and the Prepare
            // URL ends with IsPreliminaryScormExamPassed=true. The exam click handler adds the
            // same flag to the getCalvanexContext() result and returns false, so the browser does
            // not follow href="#".
            __output.Write(",</span>\n    <a href=\"http://www.vendor.example\" target=\"_blank\">www.vendor.example</a>\n</div>\n\n<script type=\"text/javascript\">\n    function hasPassedPreliminaryExam() {\n        var suspendData = scorm.get('cmi.suspend_data');\n        if (suspendData === '') {\n            return false;\n        }\n\n        var preliminaryExamObjective = JSON.parse(suspendData).preliminaryExamObjective;\n        return !!preliminaryExamObjective && preliminaryExamObjective.successStatus === 'passed';\n    }\n\n    $(function () {\n        var isPreliminaryScormExamPassed = hasPassedPreliminaryExam();\n        var prepareLink = calvanexContext.calvanexLink + 'Prepare/StHome/BeginScormIntegration' +\n            '?referer=' + calvanexContext.calvanexLink + 'LmsIntegration/CloseWindow' +\n            '&EmployeeId=' + calvanexContext.employeeId +\n            '&ProfileId=' + calvanexContext.profileId +\n            '&IsPreliminaryScormExamPassed=' + isPreliminaryScormExamPassed;\n\n        $('#prepare-link').attr('href', prepareLink);\n\n        $('#exam-link').on('click', function () {\n            var params = getCalvanexContext();\n            params.IsPreliminaryScormExamPassed = isPreliminaryScormExamPassed;\n\n            callJsonPService('Exam/Home/BeginScormIntegration', params, setDynamicContent);\n\n            return false;\n        });\n    });\n</script>\n");
        }

        /// <summary>
        /// Order matters: base initialization runs first, then the string resource pointer is set,
        /// then the render delegate is attached.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Passes the static __stringResource with an offset of 0.
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }

        private void __BuildControlTree(SplashUserControl __ctrl)
        {
            // With a render delegate set, rendering this control calls __RenderTree instead of
            // rendering a child control collection.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__RenderTree));
        }

        static bool __initialized;
        static object __stringResource;
        static int __autoHandlers;
    }
}
