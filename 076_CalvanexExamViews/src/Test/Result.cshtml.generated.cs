/*
 * Renders the exam attempt result page inside the SimpleLayoutExam master page.
 * FrameworkInitialize registers one render delegate per content placeholder (head, status,
 * scripts, styles, content). Each delegate writes literal markup to the writer it is handed, mixed
 * with HTML-encoded values from the page's Model. IntegrationContext decides whether the page
 * offers plain logout and next-exam navigation, or forms that return to or restart the referring
 * system. The script block starts tracking and heatmaps when the model enables them, and it drives
 * the collapsible panels and clamped tooltips that the content markup and stylesheet define.
 */
#pragma warning disable 1591

namespace Calvanex.Exam.Views.Test
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Domain.Exam.NHibernate.Auth;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;
    using Calvanex.Web.Controllers.Learning;
    using Resources = Calvanex.I18N.Calvanex.Exam;

    /// <summary>
    /// The compiled form of Result.cshtml: the result of an exam attempt (the employee, the course, the
    /// attempt's result and its answers table, the print, protocol and next exam buttons) in the
    /// SimpleLayoutExam master page.
    /// </summary>
    public partial class ResultPage
    {
        /// <summary>
        /// Assigns the app-relative virtual path that the page reports for itself. The constructor
        /// runs before FrameworkInitialize, so the path is in place for the whole page life cycle.
        /// </summary>
        public ResultPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Test/Result.aspx";
        }

        /// <summary>
        /// The steps run in order: the master page file is set before the placeholder templates are
        /// added, the culture hook runs before any localized text is rendered, and request
        /// validation is switched on last.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // MasterPageFile can be assigned only up to the PreInit stage of the page life cycle,
            // which is why it is set during framework initialization.
            MasterPageFile = "/Views/Shared/SimpleLayoutExam.master";
            // Calls the page's culture hook before the render methods below read any localized
            // resource string.
            InitializeCulture();
            // Each CompiledTemplateBuilder gives the named ContentPlaceHolder of
            // SimpleLayoutExam.master a container whose rendering is delegated to the matching
            // Render_* method. The five names must match placeholder IDs in that master.
            AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Head)));
            AddContentTemplate("Calvanex_Status", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Status)));
            AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Js)));
            AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Css)));
            AddContentTemplate("Calvanex_Content", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Content)));
            // Marks the request's form, query string and cookie collections for validation.
            // Reading a markup-like value from them later in this request then throws
            // HttpRequestValidationException.
            Request.ValidateInput();
        }

        /// <summary>
        /// Writes no markup beyond a newline. Its only effect is to set the page title from the
        /// localized ResultTitle string while the head content renders.
        /// </summary>
        private void Render_Calvanex_Head(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n");
            Page.Title = Resources.ResultTitle;
        }

        /// <summary>
        /// Writes an empty POST form with id logout-form, plus a script that submits that form when
        /// #onFinishExam is clicked.
        /// </summary>
        private void Render_Calvanex_Status(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n");
            // Inside an integration context the form posts to Home/ReturnToRefereingSystem. Both
            // branches pass id Exam as a route value and use the same form id, so the script below
            // works in either case.
            if (IntegrationContext.IntegrationState == IntegrationAuthorizationContextState.InIntegrationContext)
            {
                // The using block has an empty body: BeginForm writes the opening form tag and
                // disposing it writes the closing tag. The result is a form with no fields whose
                // only purpose is to be submitted.
                using (Html.BeginForm("ReturnToRefereingSystem", "Home", new {id = "Exam"}, FormMethod.Post, new {id = "logout-form", autocomplete = "off"}))
                {
                }
            }
            else
            {
                // Outside an integration context, the same empty form posts to Home/Logout
                // instead.
                using (Html.BeginForm("Logout", "Home", new {id = "Exam"}, FormMethod.Post, new {id = "logout-form", autocomplete = "off"}))
                {
                }
            }
            // off('click') first removes the click handlers already bound to #onFinishExam, so
            // each click submits the logout form once rather than once per bound handler.
            @__output.Write("    <script type=\"text/javascript\">\n        function logout() { $('#logout-form')[0].submit() }\n\n        $(\"#onFinishExam\").off('click').on('click', function() {\n            logout();\n        });\n    </script>\n");
        }

        /// <summary>
        /// Adds the tracking scripts, then one inline script. In order, that script starts tracking
        /// when it is enabled, adds the heatmap toggle when heatmaps are allowed, and defines
        /// resize together with the handlers for the dropdown icons, print links, header name and
        /// buttons.
        /// </summary>
        private void Render_Calvanex_Js(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n");
            // The tracking extension scripts are rendered on every request, even when
            // EnableUserTracking is false. The heatmap extension is added only when AllowHeatmaps
            // is true, and the same flag guards the addDemoMouseMovementsHeatmap call further
            // down.
            Platform.RenderExtensions("/calvanex/calvanex-tracking/js");
            if (Model.AllowHeatmaps)
            {
                Platform.RenderExtensions("/calvanex/heatmap/js");
            }
            @__output.Write("    \n    <script type=\"text/javascript\">\n");
            // When tracking is enabled, calvanexTracking.start receives the model's intervals, its
            // node and client identifiers, and a payload describing the attempt. The string values
            // are HTML-encoded and placed inside single-quoted JavaScript literals.
            if (Model.EnableUserTracking)
            {
                // The start call is wrapped in $(document).ready, so tracking begins only once the
                // DOM is built.
                @__output.Write("\n        $(document).ready(function () {\n            calvanexTracking.start({\n                mouseMovementIntervalSeconds: '");
                // The interval integers end up quoted, so a value of 30 is passed as the string
                // '30' rather than as a number.
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.MouseMovementIntervalSeconds));
                @__output.Write("',\n                userActivityIntervalSeconds: '");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.UserActivityIntervalSeconds));
                @__output.Write("',\n                buildUniqueSelectorsForSiblingElements: true,\n                source: 10,\n                nodeId: '");
                // nodeId, clientId and clientVersion come from model strings. A null value writes
                // nothing, which leaves an empty '' literal.
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.NodeId));
                @__output.Write("',\n                clientId: '");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.ClientId));
                @__output.Write("',\n                clientVersion: '");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.ClientVersion));
                @__output.Write("',\n                payload: {\n                    url: window.location.href,\n                    employeeId: '");
                // Guid values are HTML-encoded through their default string form, so each id is
                // passed as its 36-character hyphenated text.
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.EmployeeId));
                @__output.Write("',\n                    materialId: '");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.MaterialUniqueId));
                @__output.Write("',\n                    materialVersion: ");
                // materialVersion and attemptType are written without quotes, so they arrive as
                // JavaScript numbers. For example, version 3 and type 1 give materialVersion: 3
                // and attemptType: 1.
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.MaterialVersion));
                @__output.Write(",\n                    materialName: '");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.MaterialFullNameWithCode));
                @__output.Write("',\n                    attemptId: '");
                // attemptId and attemptType identify the attempt in the payload. The payload's url
                // is read from window.location.href when start is called.
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.AttemptId));
                @__output.Write("',\n                    attemptType: ");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.AttemptType));
                @__output.Write("\n                }\n            });\n        });\n        \n");
            }
            @__output.Write("        \n");
            if(Model.AllowHeatmaps)
            {
                // The call receives the localized hide and show labels and a numeric argument. It
                // runs as soon as the script is parsed, not inside a ready handler.
                @__output.Write("\n            addDemoMouseMovementsHeatmap('");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Prepare.HideHeatmap));
                @__output.Write("', '");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Prepare.ShowHeatmap));
                @__output.Write("', 10);\n        \n");
            }
            // resize acts only when the window is wider than 961px, the width at which the
            // stylesheet's first media query switches. For each .custom-tooltip it copies the full
            // text from the span into the div. It then clamps the div to two lines if the div has
            // two-line-field-text, or to one line otherwise. The more-info image is shown only
            // when clamping shortened the text. Copying from the span first undoes any earlier
            // clamp, so every call measures the full text again.
            @__output.Write("\n        function resize() {\n            if (window.innerWidth > 961) {\n                $('.custom-tooltip').each(function(index, value) {\n                    var div = $(this).children('div');\n\n                    div.text($(this).children('span').text());\n\n                    var t = $clamp(div.get(0), {\n                        clamp: div.hasClass('two-line-field-text') ? 2 : 1\n                    });\n\n                    if (t.original.length !== t.clamped.length) {\n                        $(this).children('img').css(\"display\", \"block\");\n                    } else {\n                        $(this).children('img').css(\"display\", \"none\");\n                    }\n                });\n            }\n        };\n\n        resize();\n\n        $(function () {\n            $('.dropdown-icon').on('click', function() {\n                var icon = $(this);\n                var subContainer = $(this).parent().next();\n                if (icon.hasClass('dropdown-icon-open')) {\n                    icon.removeClass('dropdown-icon-open');\n                    icon.addClass('dropdown-icon-close');\n                    subContainer.addClass('dropdown-hide');\n                } else {\n                    icon.addClass('dropdown-icon-open');\n                    icon.removeClass('dropdown-icon-close');\n                    subContainer.removeClass('dropdown-hide');\n                }\n            });\n\n            var printBtnFirst = $('#print-btn-first');\n            var printBtnLast = $('#print-btn-last');\n            var i18nLanguage = $.Calvanex.getCookie('i18next');\n\n            printBtnFirst.attr('href', printBtnFirst.attr('href') + '&locale=' + i18nLanguage);\n            printBtnLast.attr('href', printBtnLast.attr('href') + '&locale=' + i18nLanguage);\n\n            $.Calvanex.HeaderTooltip.ShowEmployeeName('");
            // The name is placed inside a single-quoted JavaScript string, so it is
            // JavaScript-string-encoded. Html.Raw marks the result as markup, so it is written as
            // it stands.
            @__output.Write(Html.Raw(System.Web.HttpUtility.JavaScriptStringEncode(Model.EmployeeFullName)));
            // The ready handler toggles each .dropdown-icon between its open and close classes and
            // hides or shows the panel after the icon's parent. It also appends '&locale=' and the
            // i18next cookie value to both print links. resize runs as the script is parsed, in
            // this handler, and again 50ms after ready, and window.onresize reruns it afterwards.
            // #finish exists only in an integration context, where the bottom row renders it.
            @__output.Write("');\n\n            $('#finish, #next').olimpbutton();\n\n            $('#finish, #next').addClass('btn calvanex-btn calvanex-button');\n\n            resize();\n\n            window.onresize = resize;\n        });\n\n        $(document).ready(function () {\n            window.setTimeout('resize()', 50);\n        });\n    \n    </script>\n\n");
        }

        /// <summary>
        /// Only overrides the button text font; the page's layout CSS is written inline at the end
        /// of the content block.
        /// </summary>
        private void Render_Calvanex_Css(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    <style>\n        .calvanex-button-text { font-family: Roboto, Sans-serif !important; }\n    </style>\n");
        }

        /// <summary>
        /// Writes, in order: the answer template partial, the page title, the employee, course and
        /// exam panels, a top button row, the answers heading and table, a bottom button row, a
        /// spacer and the page's responsive stylesheet.
        /// </summary>
        private void Render_Calvanex_Content(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n");
            // The partial receives the value tuple (true, IsQuestionnaire) as its model, so its
            // declared model type must be a matching pair of bools.
            Html.RenderPartial("AnswerTemplate", (true, Model.IsQuestionnaire));
            // The outer container carries the exam-result class, which the narrow-screen rules use
            // to reset the buttons' side margins.
            @__output.Write("<div class=\"container-fluid px-0 page-background exam-result\">\n        <div class=\"main-page-title-menu text-left block-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.ExamResult));
            // The employee panel shows the full name, job and company. Each title comes from the
            // localized resources and each value from the model.
            @__output.Write("</div>\n        <div class=\"block-title-border-bottom\"></div>\n        <div class=\"px-5 disable-x-padding\">\n            <div class=\"row\">\n                <div class=\"col-xl col-lg-6 sub-container-parrent\">\n                    <div class=\"sub-container\">\n                        <div class=\"dropdown-container\">\n                            <div class=\"sub-block-title text-left\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.EmployeeInfo));
            // Each panel heading carries a .dropdown-icon that the script toggles. The stylesheet
            // hides these icons unless the viewport is at most 961px wide, so panels can be
            // collapsed only on narrow screens.
            @__output.Write("</div>\n                            <div class=\"dropdown-icon dropdown-icon-open\">\n                                <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\" viewBox=\"0 0 32 32\">\n                                    <path data-name=\"Path 21201\" d=\"m16.6 18.7 3.6-4.3a.8.8 0 0 0-.7-1.4h-7.1a.9.9 0 0 0-.7 1.4l3.6 4.3a.9.9 0 0 0 1.3 0z\" style=\"fill:#2d89dc\"/>\n                                </svg>\n                            </div>\n                        </div>\n                        <div class=\"sub-container sub-block-background\">\n                            <div class=\"field-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.EmployeeFIO));
            @__output.Write("</div>\n                            <div class=\"field-value custom-tooltip\">\n                                <div class=\"field-value-text\">");
            // Each tooltip field writes its value twice. The div is the visible copy that the
            // script clamps, and the span keeps the full text that the script copies back before
            // clamping.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.EmployeeFullName));
            @__output.Write("</div>\n                                <img class=\"more-info-image\" src=\"/Content/Images/more_info_icon.svg\">\n                                <span>");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.EmployeeFullName));
            @__output.Write("</span>\n                            </div>\n                            <div class=\"field-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.Appointment));
            @__output.Write("</div>\n                            <div class=\"field-value custom-tooltip\">\n                                <div class=\"field-value-text\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.Job));
            @__output.Write("</div>\n                                <img class=\"more-info-image\" src=\"/Content/Images/more_info_icon.svg\">\n                                <span>");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.Job));
            @__output.Write("</span>\n                            </div>\n                            <div class=\"field-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.CompanyName));
            @__output.Write("</div>\n                            <div class=\"field-value custom-tooltip\">\n                                <div class=\"field-value-text\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.Company));
            @__output.Write("</div>\n                                <img class=\"more-info-image\" src=\"/Content/Images/more_info_icon.svg\">\n                                <span>");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.Company));
            @__output.Write("</span>\n                            </div>\n                        </div>\n                    </div>\n                </div>\n                <div class=\"col-xl col-lg-6 sub-container-parrent\">\n                    <div class=\"sub-container\">\n                        <div class=\"dropdown-container\">\n                        <div class=\"sub-block-title text-left\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.CourseInfo));
            // The course panel shows the knowledge area image and name, the exam area code, the
            // course code and the course's full name.
            @__output.Write("</div>\n                            <div class=\"dropdown-icon dropdown-icon-open\">\n                                <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\" viewBox=\"0 0 32 32\">\n                                    <path data-name=\"Path 21201\" d=\"m16.6 18.7 3.6-4.3a.8.8 0 0 0-.7-1.4h-7.1a.9.9 0 0 0-.7 1.4l3.6 4.3a.9.9 0 0 0 1.3 0z\" style=\"fill:#2d89dc\"/>\n                                </svg>\n                            </div>\n                        </div>\n                        <div class=\"sub-container sub-block-background course-info\">\n                            <div class=\"row course-title\">\n");
            // With no icon URL, the image comes from a CSS class named by KnowledgeAreaImage.
            // Otherwise Icon is HTML-encoded into an inline background-image url() inside a
            // double-quoted style attribute.
            if (string.IsNullOrWhiteSpace(Model.Icon))
            {
                @__output.Write("                                    <div class=\"col-0 exam-area-image ");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.KnowledgeAreaImage));
                @__output.Write("\"></div>\n");
            }
            else
            {
                @__output.Write("                                    <div class=\"col-0 exam-area-image calvanex-icon-big\" style=\"background-image: url('");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.Icon));
                @__output.Write("')\"></div>\n");
            }
            // The knowledge area name uses the two-line clamp and, through .exam-area-value, takes
            // 86% of its tooltip container's width.
            @__output.Write("                                <div class=\"col pl-3 custom-tooltip\">\n                                    <div class=\"exam-area-value two-line-field-text\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.KnowledgeAreaName));
            @__output.Write("</div>\n                                    <img class=\"more-info-image\" src=\"/Content/Images/more_info_icon.svg\">\n                                    <span>");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.KnowledgeAreaName));
            @__output.Write("</span>\n                                </div>\n                            </div>\n                            <div class=\"row justify-content-start course-info\">\n                                <div class=\"col-4 pr-1 exam-area-result\">\n                                    <div class=\"field-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.ExamArea));
            @__output.Write("</div>\n                                    <div class=\"field-value field-value-text\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.ExamAreaCode));
            @__output.Write("</div>\n                                </div>\n                                <div class=\"col px-1\">\n                                    <div class=\"field-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.CourseCode));
            @__output.Write("</div>\n                                    <div class=\"field-value field-value-text\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.MaterialCode));
            @__output.Write("</div>\n                                </div>\n                            </div>\n                            <div class=\"field-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.CourseName));
            @__output.Write("</div>\n                            <div class=\"field-value custom-tooltip\">\n                                <div class=\"field-value-text two-line-field-text\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.MaterialFullName));
            @__output.Write("</div>\n                                <img class=\"more-info-image\" src=\"/Content/Images/more_info_icon.svg\">\n                                <span>");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.MaterialFullName));
            @__output.Write("</span>\n                            </div>\n                        </div>\n                    </div>\n                </div>\n                <div class=\"col-xl col-lg-12 sub-container-parrent\">\n                    <div class=\"sub-container\">\n                        <div class=\"dropdown-container\">\n                            <div class=\"sub-block-title text-left\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.ExamInfo));
            // The exam panel holds the result, ticket number, start time and time spent, and for
            // exams also the error counts. On narrow screens each .row takes half the panel's
            // width, so pairs of rows sit side by side.
            @__output.Write("</div>\n                            <div class=\"dropdown-icon dropdown-icon-open\">\n                                <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\" viewBox=\"0 0 32 32\">\n                                    <path data-name=\"Path 21201\" d=\"m16.6 18.7 3.6-4.3a.8.8 0 0 0-.7-1.4h-7.1a.9.9 0 0 0-.7 1.4l3.6 4.3a.9.9 0 0 0 1.3 0z\" style=\"fill:#2d89dc\"/>\n                                </svg>\n                            </div>\n                        </div>\n                        <div class=\"sub-container sub-block-background exam-info\">\n                            <div class=\"row\">\n                                <div class=\"col pr-1\">\n                                    <div class=\"field-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.ResultTitle));
            @__output.Write("</div>\n                                    <div class=\"test-result ");
            // The passed class is added only when the attempt is both finished and passed.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.Finished && Model.Passed ? "passed": string.Empty));
            @__output.Write("\">");
            // The label is empty for an unfinished attempt. A finished attempt that did not pass
            // shows NotPassed, and a finished attempt that passed shows Passed.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(!Model.Finished ? string.Empty : !Model.Passed ? Resources.NotPassed : Resources.Passed));
            @__output.Write("</div>\n                                </div>\n                                <div class=\"col pl-1\">\n                                    <div class=\"field-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.TicketNumber));
            @__output.Write("</div>\n                                    <div class=\"field-value field-value-text\">");
            // The localized ticket symbol is joined to the number as text, so ticket 7 prints the
            // symbol immediately followed by 7.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.TicketNumberSymbol + Model.TicketNumber));
            @__output.Write("</div>\n                                </div>\n                            </div>\n                            <div class=\"row\">\n                                <div class=\"col pr-1\">\n                                    <div class=\"field-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.StartDate));
            @__output.Write("</div>\n                                    <div class=\"field-value field-value-text\" style=\"width:91%\">");
            // StartTime is printed in the current culture's date format. TimeSpent uses the
            // constant TimeSpan format, so 12 minutes 5.5 seconds shows as 00:12:05.5000000.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.StartTime));
            @__output.Write("</div>\n                                </div>\n                                <div class=\"col pl-1\">\n                                    <div class=\"field-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.TimeSpent));
            @__output.Write("</div>\n                                    <div class=\"field-value field-value-text\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.TimeSpent));
            @__output.Write("</div>\n                                </div>\n                            </div>\n");
            // The errors row is left out for questionnaires.
            if (!Model.IsQuestionnaire)
            {
                @__output.Write("                                <div class=\"row\">\n                                <div class=\"col pr-1\">\n                                    <div class=\"field-title\">");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.ErrorsCount));
                @__output.Write("</div>\n                                    <div class=\"field-value field-value-text\">");
                // ErrorsCount is printed as a number, and MaxErrorsCount is printed as the string
                // it holds.
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.ErrorsCount));
                @__output.Write("</div>\n                                </div>\n                                <div class=\"col pl-1\">\n                                    <div class=\"field-title\">");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.MaxErrorsCount));
                @__output.Write("</div>\n                                    <div class=\"field-value field-value-text\">");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.MaxErrorsCount));
                @__output.Write("</div>\n                                </div>\n                            </div>\n");
            }
            @__output.Write("                        </div>\n                    </div>\n                </div>\n            </div>\n\n            <div class=\"row result-btn-container\">\n                ");
            // The print and Word protocol links open in a new tab, with the attempt id as a route
            // value. The id print-btn-first lets the script add the locale to this link's href.
            @__output.Write(Html.ActionLink(PlatformShared.PrintLink, "Print", "Archive", new { controller = "Admin", id = Model.AttemptId }, new { @class = "btn btn-print calvanex-btn calvanex-btn-white", target = "_blank", id = "print-btn-first" }));
            @__output.Write("\n                ");
            // The Word link has no id, so the script adds the locale only to the two print links.
            @__output.Write(Html.ActionLink(PlatformShared.WordLink, "GetProtocolFileV2", "Archive", new { controller = "Admin", id = Model.AttemptId }, new { @class = "btn btn-word calvanex-btn calvanex-btn-white", target = "_blank" }));
            @__output.Write("\n\n");
            // Outside an integration context, the next exam link goes to Home/Index for the
            // employee. Inside one, a next button appears only when the IntegrationRoot entry is
            // Exam/Home/Index. That button is a POST form to Home/BeginIntegration carrying the
            // referring address in a hidden referer field. Any other root leaves this row without
            // a next action.
            if (IntegrationContext.IntegrationState != IntegrationAuthorizationContextState.InIntegrationContext){
                // The link's id, next, is what the script styles; the integration branch's submit
                // button carries the same id.
                @__output.Write(Html.ActionLink(Resources.NextExam, "Index", "Home", new { id = Model.EmployeeId }, new { id = "next", @class = "btn calvanex-btn" }));
            }else if (IntegrationContext["IntegrationRoot"] == "Exam/Home/Index"){
                // The inline display style keeps the form in the flow of the button row.
                using(Html.BeginForm("BeginIntegration",
                    "Home",
                    new {id = Model.EmployeeId},
                    FormMethod.Post,
                    new {style = "display: inline", autocomplete = "off"})) {
                    @__output.Write("                        <input type=\"hidden\" name=\"referer\" value=\"");
                    // The referer is HTML-encoded because it is written inside a double-quoted
                    // value attribute.
                    @__output.Write(System.Web.HttpUtility.HtmlEncode(IntegrationContext.IntegrationReferer));
                    @__output.Write("\" />\n                <button id=\"next\" type=\"submit\" class=\"btn calvanex-btn\">");
                    @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.NextExam));
                    @__output.Write("</button>\n");
                }
            }
            @__output.Write("            </div>\n        </div>\n\n        <div class=\"main-page-title-menu text-left block-title\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.Answers));
            @__output.Write("</div>\n        <div class=\"block-title-border-bottom\"></div>\n\n    <div class=\"block answer-list\">\n");
            // The answers table receives Model.TableData and one Answer column whose cells use
            // TemplateId answerTemplate. Sorting is off, and PagingAllowAll and AlternativeView
            // are on. The stylesheet below hides the paging links and the page size block at 961px
            // wide and narrower.
            Html.Table(new TableOptions
            {
                PagingAllowAll = true,
                TableData = Model.TableData,
                Sorting = false,
                Columns = new[]
                {
                    new ColumnOptions("Answer", Calvanex.I18N.Domain.Attempt.Answer) { TemplateId = "answerTemplate" }
                },
                AlternativeView = true
            }, new { id = "test-results" });
            // The bottom row repeats both links, using print-btn-last as the print link's id so
            // that the script updates it too. Outside an integration context it then shows the
            // next exam link; inside one it shows the finish button and the conditional next form.
            @__output.Write("    </div>\n\n    <div class=\"row px-5 py-3 btn-container\">\n        ");
            @__output.Write(Html.ActionLink(PlatformShared.PrintLink, "Print", "Archive", new { controller = "Admin", id = Model.AttemptId }, new { @class = "btn btn-print calvanex-btn calvanex-btn-white", target = "_blank", id = "print-btn-last" }));
            @__output.Write("\n        ");
            @__output.Write(Html.ActionLink(PlatformShared.WordLink, "GetProtocolFileV2", "Archive", new { controller = "Admin", id = Model.AttemptId }, new { @class = "btn btn-word calvanex-btn calvanex-btn-white", target = "_blank" }));
            @__output.Write("\n\n");
            if (IntegrationContext.IntegrationState != IntegrationAuthorizationContextState.InIntegrationContext){
                @__output.Write(Html.ActionLink(Resources.NextExam, "Index", "Home", new { id = Model.EmployeeId }, new { id = "next", @class = "btn calvanex-btn" }));
            }
            else
            {
                // Renders the stop button that returns to the referring system, passing the
                // attempt id, with finish as its element id. The script turns that element into a
                // styled button; the top row has no such button.
                Html.ReturnToReferringSystemButton(Resources.StopButton,
                                                    new {attemptId = Model.AttemptId},
                                                    new { @id = "finish" });
                // The same rule as the top row applies: the next form appears only for the
                // Exam/Home/Index integration root, so otherwise the finish button stands alone.
                if (IntegrationContext["IntegrationRoot"] == "Exam/Home/Index")
                {
                    using(Html.BeginForm("BeginIntegration",
                               "Home",
                               new {id = Model.EmployeeId},
                               FormMethod.Post,
                               new {style = "display: inline", autocomplete = "off"})) {
                        @__output.Write("                    <input type=\"hidden\" name=\"referer\" value=\"");
                        @__output.Write(System.Web.HttpUtility.HtmlEncode(IntegrationContext.IntegrationReferer));
                        @__output.Write("\" />\n                <button id=\"next\" type=\"submit\" class=\"btn calvanex-btn\">");
                        @__output.Write(System.Web.HttpUtility.HtmlEncode(Resources.NextExam));
                        @__output.Write("</button>\n");
                    }
                }
            }
            // On wide screens, the inline stylesheet pins #main below an 80px header and gives it
            // its own vertical scroll. Four media queries, at 961, 641, 429 and 321px maximum
            // width, then add narrower overrides. The panels become cards with collapse icons, and
            // the print and Word links become icon-only squares of 50px or 36px. The exam info
            // grid goes from two columns to one, the paging links are hidden, and the fixed
            // positioning of #main gives way to normal flow.
            @__output.Write("    </div>\n</div>\n\n    <div class=\"bottom-indent\"></div>\n\n    <style>\n        html, body {\n            height: 100%;\n            width: 100%;\n            margin: 0;\n        }\n        div.wrapper{\n            height: 100%;\n            display: flex;\n            flex-flow: column;\n        }\n\n        #head {\n            padding: 0;\n        }\n\n        #main {\n            position: absolute;\n            top: 80px;\n            bottom: 0;\n            width: 100%; \n            overflow-y: auto;\n            padding-top: 10px;\n        }\n\n        .dropdown-icon {\n            display: none;\n        }\n\n        .dropdown-icon-open {\n            transform: rotate(180deg);\n        }\n\n        .dropdown-icon-close {\n            transform: rotate(0);\n        }\n\n        .dropdown-show {\n            display: block;\n        }\n\n        .dropdown-hide {\n            display: none;\n        }\n\n        .course-title {\n            align-items: center;\n        }\n\n        .result-btn-container {\n            justify-content: flex-end;\n            padding-left: 0.5rem;\n            padding-right: 0.5rem;\n            padding-bottom: 1rem;\n        }\n\n        div.custom-tooltip .exam-area-value {\n            width: 86%;\n        }\n\n        @media screen and (max-width: 961px) {\n            #head {\n                height: auto;    \n            }\n\n            body {\n                min-width: 300px;    \n            }\n\n            div.wrapper {\n                height: auto;    \n            }\n\n            #main {\n                margin-top: 30px;\n                padding-top: 0;\n                position: relative;\n                top: 0;\n                overflow: hidden;\n            }\n\n            .block-title {\n                padding-top: 0;\n                font-size: 24px;\n            }\n\n            .block-title-border-bottom {\n                padding-top: 10px;\n            }\n\n            .field-value-text {\n                width: 100%;\n                max-height: none;\n            }\n\n            .main-content-div {\n                width: 100%;\n                height: calc(100% - 20px);\n            }\n\n            .exam-result .calvanex-btn {\n                margin-left: 0;\n                margin-right: 0;\n            }\n\n            .disable-x-padding {\n                padding-left: 0 !important;\n                padding-right: 0 !important;\n            }\n\n            .table .row.min-row-size {\n                min-width: auto;\n            }\n\n            .sub-container-parrent {\n                padding-left: 16px;\n                padding-right: 16px;\n                padding-bottom: 20px !important;\n            }\n\n            .sub-container {\n                min-width: auto;\n                max-height: none;\n                padding-top: 0;\n                padding-left: 10px;                \n                padding-right: 10px;\n                border-radius: 6px;\n                box-shadow: 0 2px 2px 0 rgb(0 0 0 / 14%);\n                background: #ffffff;\n            }\n\n            .sub-container.sub-block-background {\n                width: 100%;\n                padding-left: 0;\n                min-width: auto;\n                border-radius: 0;\n                box-shadow: none;\n            }\n\n            .dropdown-container {\n                display: flex;\n                flex-direction: row;\n                justify-content: space-between;\n                min-height: 60px;\n                align-items: center;\n            }\n\n            .dropdown-icon {\n                display: block;\n            }\n\n            .sub-container .sub-block-title {\n                font-size: 16px;\n            }\n\n            .sub-container .exam-info {\n                flex-direction: row;\n                flex-wrap: wrap;\n            }\n\n            .sub-container .field-title {\n                font-size: 13px;\n            }\n\n            .sub-container .field-value-text {\n                font-size: 14px;\n            }\n            \n            .course-info .field-value-text,\n            .exam-info .field-value-text,\n            .exam-info .test-result {\n                font-size: 16px;\n            }\n\n            .exam-info .row {\n                width: 50%;\n                margin-left: 0;\n                margin-right: 0;\n            }\n\n            .exam-info .col.pr-1,\n            .exam-info .col.pl-1 {\n                width: 50%;\n                padding-left: 0 !important;\n                padding-right: 0 !important;\n            }\n\n            .result-btn-container {\n                padding-left: 15px;\n                justify-content: flex-start;\n            }\n\n            .result-btn-container .calvanex-btn:first-child {\n                margin-left: 0;\n            }\n\n            .result-btn-container .btn-word,\n            .px-5.btn-container .btn-word  {\n                margin-left: 32px;\n            }\n\n            .result-btn-container .calvanex-button,\n            .px-5.btn-container .calvanex-button {\n                margin-left: 30px;\n            }\n\n            .btn-container {\n                padding-left: 15px !important;\n                justify-content: flex-start;\n            }\n\n            .btn-print,\n            .btn-word {\n                width: 50px !important;\n                height: 50px !important;\n                color: transparent !important;\n                background-repeat: no-repeat !important;\n                background-position-x: center !important;\n                background-position-y: center !important;\n            }\n\n            .btn-print {\n                background-image: url(/Content/Images/printer.svg) !important;\n            }\n\n            .btn-word {\n                background-image: url(/Content/Images/word-icon.svg) !important;\n            }\n\n            .btn-print:hover,\n            .btn-word:hover {\n                cursor: pointer;\n                color: transparent !important;\n                background-color: transparent !important;\n            }\n\n            .btn-container {\n                flex-wrap: nowrap;\n            }\n\n            #next.calvanex-btn {\n                width: 220px;\n                height: 50px;\n                display: flex;\n                justify-content: center;\n                align-items: center;\n            }\n\n            #next.calvanex-btn span.calvanex-button-text {\n                white-space: nowrap;\n                font-size: 16px;\n            }\n\n            .page-size-warapper {\n                display: none;\n            }\n\n            .answer-list .body {\n                padding-left: 0 !important;\n                padding-right: 0 !important;\n            }\n\n            .body + .row.min-row-size {\n                display: none;\n            }\n\n            .answer-container {\n                min-width: auto !important;\n            }\n\n            .answer-container .background {\n                padding-left: 10px;\n                flex-direction: column;\n            }\n\n            .answer-container .background .pr-4 {\n                padding-left: 0;\n                max-width: none;\n            }\n            \n            .answer-container .background .col-2.pl-0 {\n                max-width: none;\n                padding-right: 0;\n            }\n\n            .answer-container .background .col-9.pr-4 {\n                padding-right: 0 !important;\n            }\n\n            .answer-container .field-title,\n            .answer-container .answer-title,\n            .answer-container .question-number .question,\n            .answer-container .result {\n                font-size: 13px;\n            }\n\n            .answer-container .question {\n                font-size: 18px;\n            }\n\n            .answer-container .background .question-number,\n            .answer-container .background .question-result {\n                display: flex;\n                align-items: baseline;\n            }\n\n            .question-number .field-title,\n            .question-result .field-title {\n                padding-right: 10px;\n            }\n\n            .matched-answer {\n                padding: 5px;\n            }\n\n            .body table,\n            .matched-answer table {\n                table-layout: fixed;\n            }\n\n            .matched-answer table td {\n                background-image: none;\n                word-break: break-all;\n            }\n\n            .matched-answer td:last-child>div {\n                margin-left: 30px;\n            }\n\n            .answer-content img {\n                max-width: 100%;\n                height: auto;\n            }\n\n            .matched-answer td:first-child > div {\n                margin-right: 0;\n            }\n\n            .body table img {\n                width: 100%;\n                max-width: 100%;\n                height: auto;\n            }\n\n            .mobile-show {\n                display: block !important;\n            }\n\n            .row.px-5.py-3.btn-container {\n                padding-top: 0 !important;\n            }\n\n            .row.px-5.py-3.btn-container > a {\n                margin-top: 0;\n            }\n\n            .block.answer-list {\n                padding-bottom: 5px;\n            }\n\n            .row.min-row-size > .col {\n                display: none;\n            }\n\n            .row.min-row-size > div {\n                width: 100%;\n            }\n\n            .table .row.min-row-size {\n                display: none;    \n            }\n\n            .body + .row.min-row-size {\n                display: flex;\n                width: auto;\n                margin-right: 0px;\n                margin-left: 0px;\n                padding-right: 0px;\n                padding-left: 0px;\n            }\n\n            .paging.paging-bottom.paging-right,\n            .paging.paging-top.paging-right {\n                display: none;\n            }\n\n            .mobile-paging-buttons {\n                padding: 10px 0 0 0;\n                gap: 20px;\n            }\n\n            .btn.calvanex-btn.back-page, \n            .btn.calvanex-btn.next-page {\n                width: 100%;\n                min-width: 130px;\n            }\n\n            div.bottom-indent {\n                height: auto;\n            }\n        }\n\n        @media screen and (max-width: 641px) {\n            .block-title {\n                font-size: 20px;\n            }\n\n            .sub-container .sub-block-title {\n                font-size: 14px;\n            }\n\n            .sub-container .field-title,\n            .answer-container .field-title {\n                font-size: 11px !important;\n            }\n\n            .question-number .field-title {\n                font-size: 14px !important;\n            }\n\n            .course-info .field-value-text,\n            .sub-container .field-value,\n            .exam-info .test-result,\n            .answer-container .field-title {\n                font-size: 14px;\n            }\n\n            .answer-container .question-number .question {\n                font-size: 12px;\n            }\n\n            .answer-container .question {\n                font-size: 16px;\n            }\n\n            .answer-container .result {\n                font-size: 13px !important;\n            }\n\n            #next.calvanex-btn {\n                width: 170px;\n                height: 36px;\n            }\n\n            #next.calvanex-btn span.calvanex-button-text {\n                font-size: 12px;\n            }\n\n            .btn-print,\n            .btn-word {\n                width: 36px !important;\n                height: 36px !important;\n            }\n\n            .px-5.btn-container .btn-word,\n            .px-5.btn-container .calvanex-button {\n                margin-left: 23px;\n            }\n        }\n\n        @media screen and (max-width: 429px) {\n            .block-title {\n                font-size: 24px;\n            }\n\n            .sub-container .sub-block-title {\n                font-size: 16px;\n            }\n\n            .sub-container .field-title {\n                font-size: 13px !important;\n            }\n\n            .exam-area-value {\n                font-size: 14px;\n            }\n\n            .course-info .field-value-text {\n                font-size: 16px;\n            }\n\n            .sub-container .course-info {\n                margin-right: 0;\n                margin-left: 0;\n                flex-direction: column;\n            }\n\n            .course-info .col-4.pr-1,\n            .course-info .col.px-1 {\n                padding-right: 0 !important;\n                padding-left: 0 !important;\n            }\n\n            .sub-container .exam-info {\n                flex-direction: column;\n                flex-wrap: nowrap;\n            }\n\n            .exam-info .row {\n                width: 100%;\n                flex-direction: column;\n                flex-wrap: nowrap;\n            }\n\n            .exam-info .col.pr-1,\n            .exam-info .col.pl-1 {\n                width: 100%;\n            }\n\n            .exam-info .test-result,\n            .exam-info .field-value-text {\n                font-size: 16px;\n            }\n\n            .result-btn-container {\n                padding-left: 16px;\n                padding-right: 16px;\n                justify-content: space-between;\n            }\n\n            .result-btn-container .calvanex-btn {\n                margin-left: 0;\n            }\n\n            .px-5.btn-container {\n                padding-left: 15px !important;\n                padding-right: 15px !important;\n                justify-content: space-between;\n            }\n\n            #next.calvanex-btn {\n                width: 220px;\n                height: 50px;\n            }\n\n            #next.calvanex-btn span.calvanex-button-text {\n                font-size: 16px;\n            }\n\n            .btn-print, .btn-word {\n                width: 50px !important;\n                height: 50px !important;\n            }\n\n            .answer-container .field-title,\n            .answer-container .answer-title {\n                font-size: 13px !important;\n            }\n\n            .answer-container .question-number .question {\n                font-size: 13px;\n            }\n\n            .answer-container .question {\n                font-size: 18px;\n            }\n        }\n\n         @media screen and (max-width: 321px) {\n             .block-title {\n                 font-size: 20px;\n             }\n\n             .sub-container .sub-block-title {\n                 font-size: 14px;\n             }\n\n             .sub-container.sub-block-background .field-title {\n                 font-size: 11px !important;\n             }\n\n             .sub-container .field-value-text {\n                 font-size: 14px;\n             }\n\n             .course-info {\n                 flex-direction: column;\n             }\n\n             .course-info.row {\n                 margin-right: 0;\n                 margin-left: 0;\n             }\n\n             .course-info .col-4.pr-1,\n             .course-info .col.px-1 {\n                 padding-left: 0 !important;\n             }\n\n             .exam-info .row {\n                 margin-right: 0;\n                 margin-left: 0;\n                 flex-direction: column;\n             }\n\n             .exam-info .row .col.pr-1,\n             .exam-info .row .col.pl-1 {\n                 padding-left: 0 !important;\n             }\n\n            .px-5.btn-container,\n            .result-btn-container {\n                justify-content: space-between;\n                padding-left: 16px;\n                padding-right: 16px;\n            }\n\n            .px-5.btn-container .btn-word,\n            .px-5.btn-container .calvanex-button {\n                margin-left: 0;\n            }\n\n            .result-btn-container .calvanex-btn {\n                width: 170px;\n            }\n\n            #next.calvanex-btn {\n                width: 170px;\n                height: 36px;\n            }\n\n            .btn-print, .btn-word {\n                width: 36px !important;\n                height: 36px !important;\n            }\n\n            #next.calvanex-btn span.calvanex-button-text {\n                font-size: 12px;\n            }\n\n            .exam-info .test-result {\n                font-size: 14px;\n            }\n\n            .answer-container .question {\n                font-size: 16px;\n            }\n        }        \n    </style>\n");
        }
    }
}
#pragma warning restore 1591
