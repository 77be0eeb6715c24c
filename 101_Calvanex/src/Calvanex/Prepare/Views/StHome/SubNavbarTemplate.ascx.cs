/*
 * Renders the desktop sub-navigation bar of the preparation home page, choosing its entries from
 * the model's registration type, course display type and two integration flags. The All courses
 * entry is always written and starts selected. Every entry is an anchor with href "#" that calls
 * the client function Turn with itself, so a click runs that script without leaving the page.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels;
using Calvanex.I18N;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Web.Controllers;

namespace Calvanex.Prepare.Views.StHome
{
    public class SubNavbarTemplateUserControl : CalvanexViewUserControl<StHomeIndexViewModel>
    {
        public SubNavbarTemplateUserControl()
        {
            AppRelativeVirtualPath = "~/Views/StHome/SubNavbarTemplate.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderTree);
        }

        private void RenderTree(HtmlTextWriter output, Control container)
        {
            output.Write("<div class=\"sub-navbar-container\">\n    <ul class=\"sub-navbar-list px-8\">\n        ");
            // The back link to the mode-selection page at "/" is left out when either SCORM or
            // shared integration is on.
            if (!Model.IsScormIntegration && !Model.IsSharedIntegration)
            {
                output.Write("<li class=\"sub-navbar-item previous-page-item\">\n            <a href=\"/\" class=\"sub-navbar-link\">\n" +
                    "                <span class=\"previous-page-icon\"></span>\n                ");
                output.Write(Calvanex.I18N.Calvanex.Exam.ModeSelect);
                output.Write("\n            </a>\n        </li>\n        ");
            }
            output.Write("<li class=\"sub-navbar-item sub-navbar-item-select\">\n            <a id=\"all-courses-href\" class=\"sub-navbar-link\"\r\n" +
                "                href=\"#\" onclick=\"Turn(this)\">\n                ");
            output.Write(Calvanex.I18N.Calvanex.Prepare.AllCourses);
            output.Write("\n            </a>\n        </li>\n\n        ");
            // Month-end and year-end course entries need all three: employee registration, neither
            // integration flag, and a display type of Appointed or AppointedAndAvailable. Example:
            // an employee with Appointed display outside integration sees five entries: back, all
            // courses, month-end, year-end and exam history.
            if (Model.RegistrationType == RegistrationType.Employee && !Model.IsScormIntegration && !Model.IsSharedIntegration)
            {
                if (Model.CourseDisplayType == PreparationCourseDisplayType.Appointed
                    || Model.CourseDisplayType == PreparationCourseDisplayType.AppointedAndAvailable)
                {
                    output.Write("<li id=\"pass-end-month-courses-item\" class=\"sub-navbar-item\">\n" +
                        "            <a id=\"pass-end-month-courses-href\" class=\"sub-navbar-link\"\r\n" +
                        "                href=\"#\" onclick=\"Turn(this)\">\n                ");
                    output.Write(Calvanex.I18N.Calvanex.Prepare.PassToEndMonthCourses);
                    output.Write("\n            </a>\n        </li>\n        <li id=\"pass-end-year-courses-item\" class=\"sub-navbar-item\">\n" +
                        "            <a id=\"pass-end-year-courses-href\" class=\"sub-navbar-link\"\r\n" +
                        "                href=\"#\" onclick=\"Turn(this)\">\n                ");
                    output.Write(Calvanex.I18N.Calvanex.Prepare.PassToEndYearCourses);
                    output.Write("\n            </a>\n        </li>\n\n        ");
                }
            }
            // Exam history depends only on employee registration, so it also appears under
            // integration; an employee under SCORM sees only All courses and Exam history.
            if (Model.RegistrationType == RegistrationType.Employee)
            {
                output.Write("<li class=\"sub-navbar-item\">\n            <a id=\"exam-history-href\" class=\"sub-navbar-link\"\r\n" +
                    "                href=\"#\" onclick=\"Turn(this)\">\n                ");
                output.Write(Calvanex.I18N.Calvanex.Report.ExamHistory);
                output.Write("\n            </a>\n        </li>\n        ");
            }
            output.Write("</ul>\n</div>");
        }
    }
}
