/*
 * Renders the mobile sub-navigation bar from the same view model as the desktop template, with
 * fewer entries: a back link outside integration, All courses, and Exam history for employees.
 * Unlike the desktop bar, the click handler Turn is attached to each list item rather than to its
 * anchor, and each item shows an inline 20 by 20 SVG icon before its label. No month-end or
 * year-end course entries are produced here, whatever the course display type.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.I18N;
using Calvanex.Prepare.ViewModels;
using Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Prepare.Views.StHome
{
    public class SubNavbarTemplate_mUserControl : CalvanexViewUserControl<StHomeIndexViewModel>
    {
        public SubNavbarTemplate_mUserControl()
        {
            AppRelativeVirtualPath = "~/Views/StHome/SubNavbarTemplate_m.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderTree);
        }

        private void RenderTree(HtmlTextWriter output, Control container)
        {
            // The container class and the item ids carry an -m suffix, so they do not collide with
            // the desktop template's all-courses-href and exam-history-href ids if both bars are
            // on one page.
            output.Write("<div class=\"sub-navbar-container-m\">\n        ");
            // Same rule as the desktop bar: the back link to "/" is left out under SCORM or shared
            // integration.
            if (!Model.IsScormIntegration && !Model.IsSharedIntegration)
            {
                output.Write("<div class=\"previous-page\"> \n                <a href=\"/\" class=\"sub-navbar-link\">\n" +
                    "                    <span class=\"previous-page-icon\"></span>\n                    ");
                output.Write(Calvanex.I18N.Calvanex.Exam.ModeSelect);
                output.Write("\n                </a>\n            </div>\n        ");
            }
            // All courses is always written and carries sub-navbar-item-select, so it is the
            // selected entry on first load; Turn receives the li element, and the inner anchor's
            // href "#" keeps the browser on the page. Its icon is filled white, while the exam
            // history icon is filled #2D89DC.
            output.Write("<ul class=\"sub-navbar-list\">\n" +
                "            <li id=\"all-courses-href-m\" class=\"sub-navbar-item sub-navbar-item-select\" onclick=\"Turn(this)\">\n" +
                "                <svg id=\"all-courses-svg\" xmlns=\"http://www.w3.org/2000/svg\" width=\"20\" height=\"20\" viewBox=\"0 0 20 20\" fill=\"none\">\n" +
                "                    <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M2.125 2.79C2.125 1.59432 3.0943 0.625 4.29 0.625H9.68001C10.0252 0.625 10.305 0.904822 10.305 1.25C10.305 1.59518 10.0252 1.875 9.68001 1.875H4.29C3.78466 1.875 3.375 2.28466 3.375 2.79V15.11C3.375 15.4552 3.09518 15.735 2.75 15.735C2.40482 15.735 2.125 15.4552 2.125 15.11V2.79ZM4.36512 4.88998C4.36512 3.69738 5.32774 2.72498 6.52209 2.72498H11.884C12.0503 2.72498 12.2098 2.79128 12.3271 2.9092L17.689 8.2992C17.8055 8.41632 17.8709 8.57479 17.8709 8.73999V17.21C17.8709 18.4026 16.9082 19.375 15.7139 19.375H6.52209C5.32775 19.375 4.36512 18.4026 4.36512 17.21V4.88998ZM6.52209 3.97498C6.02426 3.97498 5.61512 4.38156 5.61512 4.88998V17.21C5.61512 17.7184 6.02425 18.125 6.52209 18.125H15.7139C16.2117 18.125 16.6209 17.7184 16.6209 17.21V9.36502L11.8559 9.36526C11.6902 9.36527 11.5312 9.29943 11.414 9.18222C11.2967 9.06501 11.2309 8.90603 11.2309 8.74026V3.97498H6.52209ZM12.4809 4.83622L15.7426 8.11507L12.4809 8.11523V4.83622Z\" fill=\"white\"/>\n" +
                "                </svg>\n                <a class=\"sub-navbar-link\"\r\n                    href=\"#\">\n                    ");
            output.Write(Calvanex.I18N.Calvanex.Prepare.AllCourses);
            output.Write("\n                </a>                                       \n            </li>\n\n            ");
            // Exam history depends only on employee registration, not on the integration flags: an
            // employee under SCORM gets All courses and Exam history with no back link, while a
            // non-employee outside integration gets the back link and All courses only.
            if (Model.RegistrationType == RegistrationType.Employee)
            {
                // The icon has the id exam-history-svg, matching all-courses-svg on the first
                // item; the icons hold no handlers, so clicks on them reach the li's onclick.
                output.Write("<li id=\"exam-history-href-m\" class=\"sub-navbar-item\" onclick=\"Turn(this)\">\n" +
                    "               <svg id=\"exam-history-svg\" xmlns=\"http://www.w3.org/2000/svg\" width=\"20\" height=\"20\" viewBox=\"0 0 20 20\" fill=\"none\">\n" +
                    "                    <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M10.7957 5.81743C10.9508 5.81743 11.0995 5.87903 11.2091 5.98867C11.3188 6.09831 11.3804 6.24702 11.3804 6.40208V10.4946C11.3804 10.6496 11.3188 10.7983 11.2091 10.908C11.0995 11.0176 10.9508 11.0792 10.7957 11.0792C10.6407 11.0792 10.492 11.0176 10.3823 10.908C10.2727 10.7983 10.2111 10.6496 10.2111 10.4946V6.40208C10.2111 6.24702 10.2727 6.09831 10.3823 5.98867C10.492 5.87903 10.6407 5.81743 10.7957 5.81743Z\" fill=\"#2D89DC\"/>\n" +
                    "                    <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M5.65561 4.58973C4.84736 5.38607 4.22953 6.35476 3.84827 7.42343C3.467 8.4921 3.33217 9.63311 3.45384 10.7612C3.46517 10.9127 3.41705 11.0627 3.31968 11.1794C3.22232 11.2961 3.08336 11.3702 2.93224 11.3862C2.78113 11.4022 2.62974 11.3587 2.51014 11.2649C2.39055 11.1712 2.31216 11.0345 2.29157 10.884C2.15123 9.58105 2.30707 8.26324 2.74745 7.02897C3.18782 5.7947 3.90136 4.67587 4.83477 3.75603C8.26896 0.368607 13.809 0.423564 17.2081 3.87062C20.6073 7.3165 20.585 12.8566 17.1497 16.244C15.5596 17.8149 13.4248 18.7121 11.1898 18.7486C10.3449 18.7637 9.50211 18.6569 8.68756 18.4317C8.53809 18.3905 8.41112 18.2915 8.33459 18.1567C8.25806 18.0218 8.23824 17.8621 8.27948 17.7126C8.32073 17.5631 8.41966 17.4362 8.55452 17.3596C8.68938 17.2831 8.84912 17.2633 8.99859 17.3045C9.70503 17.4999 10.4359 17.5925 11.1688 17.5793C13.1039 17.5484 14.9523 16.7718 16.3288 15.4115C19.3 12.4812 19.3246 7.68249 16.3756 4.69146C13.4267 1.70042 8.62676 1.6595 5.65561 4.58973Z\" fill=\"#2D89DC\"/>\n" +
                    "                    <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M3.30534 11.5037C3.25421 11.561 3.1923 11.6076 3.12314 11.641C3.05398 11.6743 2.97893 11.6937 2.90227 11.6981C2.82562 11.7024 2.74885 11.6916 2.67637 11.6663C2.60389 11.641 2.5371 11.6016 2.47983 11.5505L0.468656 9.76148C0.406831 9.71185 0.355746 9.65016 0.318508 9.58017C0.281269 9.51018 0.258654 9.43335 0.252039 9.35434C0.245424 9.27534 0.254946 9.19581 0.280027 9.1206C0.305108 9.04539 0.345223 8.97607 0.397934 8.91685C0.450645 8.85763 0.514849 8.80975 0.586644 8.77612C0.658438 8.74249 0.736323 8.72381 0.815561 8.72123C0.8948 8.71864 0.973737 8.7322 1.04757 8.76107C1.12141 8.78994 1.1886 8.83353 1.24506 8.88919L3.25623 10.6782C3.31368 10.7292 3.36051 10.791 3.39407 10.86C3.42763 10.9291 3.44725 11.0041 3.45181 11.0808C3.45637 11.1574 3.44578 11.2342 3.42065 11.3068C3.39552 11.3794 3.35634 11.4463 3.30534 11.5037Z\" fill=\"#2D89DC\"/>\n" +
                    "                    <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M2.40033 11.4301C2.4464 11.4915 2.50411 11.5433 2.57018 11.5824C2.63624 11.6215 2.70936 11.6472 2.78537 11.6581C2.86137 11.6689 2.93877 11.6647 3.01315 11.6457C3.08752 11.6266 3.15741 11.5931 3.21883 11.547L5.5574 9.79309C5.68145 9.70006 5.76346 9.56156 5.78539 9.40806C5.80731 9.25456 5.76737 9.09864 5.67433 8.97459C5.5813 8.85055 5.4428 8.76854 5.2893 8.74661C5.1358 8.72468 4.97988 8.76463 4.85583 8.85766L2.51726 10.6116C2.39322 10.7046 2.31121 10.8431 2.28928 10.9966C2.26735 11.1501 2.3073 11.306 2.40033 11.4301Z\" fill=\"#2D89DC\"/>\n" +
                    "                    <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M14.8882 10.4946C14.8882 10.6496 14.8266 10.7983 14.717 10.908C14.6074 11.0176 14.4586 11.0792 14.3036 11.0792H10.7957C10.6407 11.0792 10.492 11.0176 10.3823 10.908C10.2727 10.7983 10.2111 10.6496 10.2111 10.4946C10.2111 10.3395 10.2727 10.1908 10.3823 10.0812C10.492 9.97153 10.6407 9.90993 10.7957 9.90993H14.3036C14.4586 9.90993 14.6074 9.97153 14.717 10.0812C14.8266 10.1908 14.8882 10.3395 14.8882 10.4946Z\" fill=\"#2D89DC\"/>\n" +
                    "                </svg>\n                <a class=\"sub-navbar-link\"\r\n                    href=\"#\">\n                    ");
                output.Write(Calvanex.I18N.Calvanex.Report.ExamHistory);
                output.Write("\n                </a>                                       \n            </li>\n            ");
            }
            // Closes the list, then the -m container; the back link div sits inside the container
            // but outside the list.
            output.Write("</ul>\n    </div>");
        }
    }
}
