/*
 * Renders the result page of a briefing test into four content regions of a shared master layout,
 * choosing markup from the RenderResultViewModel. FrameworkInitialize builds the control tree,
 * which sets the master page and registers one render delegate per placeholder. At render time
 * each delegate reads the same model flags: IsPassed, IsPreshiftBriefing, IsAnonymous and
 * IsWebCameraEnable. These flags decide which script is loaded, which sidebar rating and buttons
 * appear, which pass or fail banner is shown, and which bottom-menu action follows: a return link,
 * a confirmation form, or a retry form.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Auth.ViewModels;
using Calvanex.Briefing.UI;
using Calvanex.UI.Helpers;

namespace Calvanex.Test.Views.Exam
{
    /// <summary>
    /// Страница с отображением результатов на странице инструктажа
    /// </summary>
    public class ResultPage : Core.Mvc.CalvanexViewPage<ViewModels.RenderResultViewModel>
    {
        /// <summary>
        /// The base call runs first so the page is initialised before BuildControlTree attaches
        /// content templates and sets the master page file.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        /// <summary>
        /// Registers the four content templates in a fixed order, separated by newline literals.
        /// Each template only stores a delegate, so no model data is read until the master page
        /// renders its placeholders.
        /// </summary>
        private void BuildControlTree()
        {
            // The master page has to be assigned here, during framework initialisation, because
            // ASP.NET only accepts a MasterPageFile change up to the PreInit stage.
            MasterPageFile = "/Views/Shared/TestLayout.master";
            InitializeCulture();

            // The page is cast to IParserAccessor so the separator literals can be added as parsed
            // child controls, the way the page parser would add them.
            IParserAccessor parser = this;
            // Each name passed to AddContentTemplate must match a ContentPlaceHolder ID in
            // TestLayout.master for its delegate to be rendered.
            AddContentTemplate("Briefing_Js", new CompiledTemplateBuilder(c => c.SetRenderMethodDelegate(RenderJs)));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_SidebarFooter", new CompiledTemplateBuilder(c => c.SetRenderMethodDelegate(RenderSidebarFooter)));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_Content", new CompiledTemplateBuilder(c => c.SetRenderMethodDelegate(RenderContent)));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_ContentFooter", new CompiledTemplateBuilder(c => c.SetRenderMethodDelegate(RenderContentFooter)));
        }

        /// <summary>
        /// Fills the script region. It adds an auto-advance timer only for a passed pre-shift
        /// briefing, and a confirmation script extension only when the web camera is disabled.
        /// </summary>
        private void RenderJs(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // The timer is emitted only when both flags are true. In that case the footer renders
            // the end button with the sidebar-system-button class, and it is the only element with
            // that class on a passed page, so that is what the selector finds.
            if (Model.IsPreshiftBriefing && Model.IsPassed)
            {
                // With delta 0.01 and the default totalSeconds of 10, the interval fires every 10
                // ms and adds 0.01 each tick, so the callback runs after about 1000 ticks. At 5
                // seconds the bar is half the button width. Because prevertOnUserActivity is true,
                // a mouse press anywhere calls clear, which stops and resets the countdown, and
                // this script does not start it again. When the countdown completes, the callback
                // clicks the prepended progress bar, and the click bubbles up to the button.
                output.Write("<script type=\"text/javascript\">\n\t    function ButtonTimer(options, callback) {\n\t        var containerSelector = options && options.selector;\n\t        var totalSeconds = options && options.totalSeconds || 10;\n\t        var delta = options && options.delta || totalSeconds / 10;\n\t        var prevertOnUserActivity = options && options.prevertOnUserActivity || false;\n\n\t        var timerButton = $(containerSelector).addClass(\"briefing-timer-button\");\n\t        var progressBar = $('<div class=\"briefing-timer-progress-bar\">');\n\t        timerButton.prepend(progressBar);\n\n\t        var timerId;\n\t        var passedSeconds = 0;\n\t        progressBar.width(0);\n\n\t        function clear() {\n\t            clearInterval(timerId);\n\t            passedSeconds = 0;\n\t            progressBar.width(0);\n\t        }\n\n\t        if (prevertOnUserActivity) {\n\t            document.onmousedown = clear;\n\t        }\n\n\t        this.clear = clear;\n\t        this.start = function () {\n\t            timerId = setInterval(function timerWork() {\n\t                passedSeconds += delta;\n\t                progressBar.width(timerButton.width() * passedSeconds / totalSeconds)\n\n\t                if (passedSeconds >= totalSeconds) {\n\t                    if (prevertOnUserActivity) {\n\t                        clear();\n\t                    }\n\n\t                    callback.call(this);\n\t                }\n\t            }, delta * 1000);\n\t        }\n\t    }\n\n\t    $(function () {\n\t        var timer = new ButtonTimer({\n\t            selector: \".sidebar-system-button > .briefing-button-main\",\n\t            delta: 0.01,\n\t            prevertOnUserActivity: true\n\t        }, function () {\n\t            $(\".sidebar-system-button > .briefing-button-main .briefing-button-wrapper\").addClass(\"briefing-timer-progress-bar-background\");\n\t            $(\".briefing-timer-progress-bar\")[0].click();\n\t        });\n\t        timer.start();\n\t    });\n\t</script>\n    ");
            }

            // This is the same IsWebCameraEnable test the footer uses to choose the checkbox
            // confirmation form over the camera-based ConfirmBriefing form.
            if (!Model.IsWebCameraEnable)
            {
                Platform.RenderExtensions("/briefing/test/confirm/js");
            }
        }

        /// <summary>
        /// Fills the sidebar footer with a fixed stylesheet, an optional rating block and, for a
        /// failed test, an interrupt button.
        /// </summary>
        private void RenderSidebarFooter(HtmlTextWriter output, Control container)
        {
            // The CSS reflows the layout for narrow screens (991px and below) and adjusts column
            // widths for wide ones. It styles the rating, table and bottom menu ids and classes
            // used elsewhere on this page.
            output.Write("\n    <style type=\"text/css\">\n        @media (max-width: 992px) {\n            .global-container {\n                display: inline-block;\n            }\n        }\n        @media (min-width: 1200px) {\n            .col-lg-2 {\n                width: 20%\n            }\n            .col-lg-10 {\n                width: 80%\n            }\n        }\n        @media (min-width: 1620px) {\n            .col-lg-2 {\n                width: 16.66666667%\n            }\n            .col-lg-10 {\n                width: 83.33333333%\n            }\n        }\n        @media only screen and (max-width: 991px) {\n            body {\n                overflow-y: auto;\n                background-color: #011d31;\n                background-image: none;\n            }\n            .briefing-modal-window {\n                width: 100%;\n            }\n            div.modal-window-body div img {\n                max-width: 100%;\n            }\n            .global-container {\n                display: block;\n                padding-bottom: 0;\n            }\n            .briefing-button {\n                height: 59px;\n            }\n            #sidebar .sidebar-table-row-group {\n                display: block;\n            }\n            .briefing-button.sidebar-system-button {\n                margin-top: 10px;\n            }\n            #sidebar .rating-container {\n                height: auto;\n                padding-top: 0px;\n                margin-bottom: 0;\n            }\n            .rating-container .rating-period, .rating-container .position-in-ratingtable {\n                margin: 10px 0 17px 0;\n                font-size: 18px;\n            }\n\n            .rating-period {\n                height:auto;\n            }\n\n            .rating-legenda-text {\n                 font-size: 14px;\n                 line-height: revert;\n            }\n\n            .rating-legenda {\n                display: flex;\n                justify-content: center;\n            }\n\n            .correct-precentage, .wrong-precentage {\n                font-size: 18px;\n            }\n\n            .rating-statistic {\n                height: 62px;\n                margin-bottom: 20px;\n            }\n\n            .correct-precentage {\n                padding-bottom: 0;\n            }\n\n            .wrong-precentage {\n                padding-top: 0;\n            }\n\n            #sidebar .auth-session-list {\n                display: none;\n            }\n            #sidebar .active-tab {\n                height: 48px;\n                min-height: 0;\n                display: flex;\n                flex-wrap: wrap;\n                align-content: center;\n                font-stretch: condensed;\n                line-height: normal;\n                letter-spacing: normal;\n            }\n            #sidebar .name {\n                font-size: 12px;\n                font-weight: 500;\n                color: #343233;\n                text-align: left;\n                line-height: normal;\n            }\n            #sidebar .briefing-button-text {\n                font-size: 12px;\n                font-weight: 500;\n                color: #343233;\n                font-stretch: condensed;\n                line-height: normal;\n                letter-spacing: normal;\n            }\n            #content {\n                padding-top: 20px;\n                padding-left: 20px;\n                padding-right: 20px;\n                background-image: none;\n                margin: 0;\n            }\n            #content-table {\n                display: block;\n            }\n            #content-table .test-state {\n                font-size: 14px;\n                height: 32px;\n                border-radius: 6px;\n                margin-bottom: 10px;\n                line-height: 30px;\n            }\n            #content-table .footer-buttons {\n                margin-top: 0;\n                margin-bottom: -15px;\n            }\n            #content-table .briefing-table-head th {\n                font-size: 14px;\n            }\n            #content-table .briefing-table-body td {\n                font-size: 12px;\n            }\n            #content-table .answers-table {\n                max-width: 89vw;\n                overflow-x: auto;\n            }\n            #bottom-menu .briefing-button {\n                width: 100% !important;\n                height: 59px;\n                margin: 0 0 10px 0 !important;\n            }\n            #bottom-menu .briefing-checkbox {\n                height: 59px;\n                margin: 0 10px 10px 0;\n                flex: 200%;\n            }\n            #bottom-menu .briefing-checkbox-checker {\n                width: 42px;\n                background-size: 32px;\n                background-position-x: 8px;\n            }\n            #sidebar .sidebar-table-footer-group {\n                display: block;\n                height: auto;\n            }\n            #briefing-content {\n                margin-top: 20px;\n            }\n            .briefing-checkbox-text {\n                font-size: 12px;\n                font-weight: 500;\n                font-style: normal;\n                line-height: normal;\n                letter-spacing: normal;\n                align-content: center;\n                padding: 0 10px;\n            }\n            .briefing-button-text {\n                font-size: 12px;\n                font-weight: 500;\n                font-style: normal;\n            }\n            @supports not selector(::-webkit-scrollbar) {\n                #content-table .answers-table {\n                    scrollbar-width: thin;\n                    scrollbar-color: #2d89dc #fdfdfd;\n                }\n            }\n            @supports selector(::-webkit-scrollbar) {\n                #content-table .answers-table::-webkit-scrollbar {\n                    width: 6px;\n                }\n                #content-table .answers-table::-webkit-scrollbar-track {\n                    background-color: #e8e8e8;\n                    border-radius: 20px;\n                }\n                #content-table .answers-table::-webkit-scrollbar-thumb {\n                    background-color: #2d89dc;\n                    border-radius: 20px;\n                    border: 3px solid rgba(255, 255, 255, 1);\n                }\n            }\n        }\n    </style>\n\n    ");

            // The rating block needs both the ShowRating flag and a non-null WorkerRating. Either
            // one missing suppresses the whole block, including its legend.
            if (Model.ShowRating && Model.WorkerRating != null)
            {
                output.Write("<div class=\"rating-container\">\n            ");
                // A RankNumber of -1 hides the table-position line, while the period, percentages
                // and legend are still shown.
                if (Model.WorkerRating.RankNumber != -1)
                {
                    output.Write("<div class=\"position-in-ratingtable\">\n                ");
                    output.Write(I18N.Test.PositionInRatingTable);
                    output.Write(Model.WorkerRating.RankNumber);
                    output.Write("\n            </div>\n            ");
                }
                output.Write("<div class=\"rating-period\">");
                output.Write(I18N.Test.ResultPeriod);
                output.Write("</div>\n            <div class=\"rating-statistic\">\n                <div class=\"wrong-precentage box\">");
                // The wrong share is derived as the complement of PersonalRating. For example, a
                // PersonalRating of 85 prints 15% here and 85% on the correct side.
                output.Write(100 - Model.WorkerRating.PersonalRating);
                // PersonalRating is appended directly to the class name, so a rating of 85
                // produces the class p85, which selects how much of the circular diagram is
                // filled.
                output.Write("%</div>\n                <div class=\"rating-diagram\">\n                    <div class=\"c100 green p");
                output.Write(Model.WorkerRating.PersonalRating);
                output.Write("\">\n                        <div class=\"slice\">\n                            <div class=\"bar\"></div>\n                            <div class=\"fill\"></div>\n                        </div>\n                    </div>\n                </div>\n                <div class=\"correct-precentage box\">");
                output.Write(Model.WorkerRating.PersonalRating);
                output.Write("%</div>\n            </div>\n            <div class=\"rating-legenda\">\n                <span class=\"red-dot\"></span>\n                <span class=\"rating-legenda-text\">");
                output.Write(I18N.Test.Wrong);
                output.Write("</span>\n                <span class=\"green-dot\"></span>\n                <span class=\"rating-legenda-text\">");
                output.Write(I18N.Test.Correct);
                output.Write("</span>\n            </div>\n        </div>\n    ");
            }

            // The interrupt button appears only while the test is not passed. Once passed, the
            // footer's bottom menu provides the way out.
            if (!Model.IsPassed)
            {
                // Pre-shift briefings return to the PreshiftBriefing index. All other briefings
                // return to the cabinet briefing list for the current session, which requires
                // Model.Login.Session to be set.
                string interruptUrl = Model.IsPreshiftBriefing
                    ? Url.Action("Index", "PreshiftBriefing", new { area = "PreshiftBriefing" })
                    : Url.Action("Briefings", "Cabinet", new { area = "Briefing", sessionId = Model.Login.Session.Id });
                Html.BriefingButton("Прервать", interruptUrl, new { @class = "sidebar-system-button" });
            }
        }

        /// <summary>
        /// Shows a pass or fail banner and then the answers table partial, which reads the same
        /// model.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // The test-passed and test-failed classes, together with test-state, carry the banner
            // styling defined in the sidebar stylesheet.
            if (Model.IsPassed)
            {
                output.Write("<div class=\"test-state test-passed\">Инструктаж пройден</div>\n        ");
            }
            else
            {
                output.Write("<div class=\"test-state test-failed\">Инструктаж не пройден</div>\n        ");
            }
            // RenderPartial writes straight to the response, so the table follows the banner in
            // the content region.
            Html.RenderPartial("AnswersTable");
        }

        /// <summary>
        /// Renders the pager, then a bottom menu whose contents depend on the outcome, then a
        /// hidden journal form that is written on every outcome.
        /// </summary>
        private void RenderContentFooter(HtmlTextWriter output, Control container)
        {
            // The hidden-xs and hidden-sm classes keep the pager off small screens.
            output.Write("\n    <div class=\"paging hidden-xs hidden-sm\">\n        <div class=\"briefing-table-pager\">\n            ");
            Html.RenderStrikeAndPager(false);
            output.Write("</div>\n    </div>\n    ");

            // Outcome tree: a failed test gets a retry form. A passed anonymous user gets a finish
            // link. A passed pre-shift briefing gets the end button. With the camera enabled, the
            // user gets the ConfirmBriefing form. Otherwise the user gets the checkbox
            // confirmation form built from ModelConfirm.
            Html.BottomMenu(m =>
            {
                if (Model.IsPassed)
                {
                    if (!Model.IsAnonymous)
                    {
                        // This button carries sidebar-system-button, which is the class the
                        // pre-shift auto-advance script in RenderJs targets.
                        if (Model.IsPreshiftBriefing)
                        {
                            m.BriefingButton(
                                Model.EndButtonPhrase,
                                Url.Action("Index", "PreshiftBriefing", new { area = "PreshiftBriefing" }),
                                new { @class = "sidebar-system-button", style = "width: 60%; text-transform: uppercase;" });
                        }
                        else if (Model.IsWebCameraEnable)
                        {
                            // The form posts the login id and the result id to
                            // AuthUser.ConfirmBriefing. It does not carry the Evidence or
                            // ReplacePhoto fields that the checkbox branch sends.
                            m.MenuForm("ConfirmBriefing", "AuthUser", new { }, () =>
                            {
                                m.RenderHidden("LoginId", Model.Login.Id);
                                m.RenderHiddenFor(o => o.ResultId);
                                m.BriefingSubmit("Подтвердить прохождение инструктажа", new { style = "width: 60%; text-transform: uppercase;" });
                            });
                        }
                        else
                        {
                            // This branch opens a separate BottomMenu call through Html rather
                            // than using the outer builder m. The builder mc is the one used for
                            // everything inside it.
                            Html.BottomMenu(mc =>
                            {
                                // The action name and the id field name come from ModelConfirm, so
                                // one form serves briefings, incidents, instructions and
                                // documents.
                                mc.MenuForm(Model.ModelConfirm.ConfirmAction, "AuthUser", FormMethod.Post, () =>
                                {
                                    mc.RenderHidden(Model.ModelConfirm.IdHiddenKey, Model.ModelConfirm.IdHiddenValue);
                                    mc.RenderHidden("LoginId", Model.Login.Id);
                                    mc.RenderHidden("Evidence", Model.ModelConfirm.Login.Evidence);
                                    // ReplacePhoto is always posted as false from this page.
                                    mc.RenderHidden("ReplacePhoto", false);

                                    // The switch maps each known ConfirmationType to its
                                    // acknowledgement label. Any other value leaves the checkbox
                                    // label empty.
                                    string confirmText = string.Empty;
                                    switch (Model.ModelConfirm.ConfirmationType)
                                    {
                                        case ConfirmationType.Briefing:
                                            confirmText = "С инструктажем ознакомлен";
                                            break;
                                        case ConfirmationType.Incident:
                                            confirmText = "С происшествием ознакомлен";
                                            break;
                                        case ConfirmationType.Instruction:
                                            confirmText = "С инструкцией ознакомлен";
                                            break;
                                        case ConfirmationType.Document:
                                            confirmText = "С документом ознакомлен";
                                            break;
                                    }

                                    // The checkbox, the optional print button and the submit
                                    // button are wrapped in one flex row, so they sit side by
                                    // side.
                                    output.Write("<div class=\"button-group-flex-horizontal\">\n                                ");
                                    mc.BriefingCheckbox(confirmText, new { id = "confirm-result" });
                                    // The print button has an empty label and is rendered only
                                    // when journal download is allowed.
                                    if (Model.ModelConfirm.IsAllowDownloadJournal)
                                    {
                                        Html.BriefingButton(string.Empty, new { id = "print-journal", style = "width: 89px; margin: 0px;", @class = "briefing-button-print" });
                                    }
                                    // The submit button width follows the print button: it is
                                    // small when the print button shares the row and middle-sized
                                    // when it does not.
                                    string submitClass = Model.ModelConfirm.IsAllowDownloadJournal ? "briefing-button-small" : "briefing-button-middle";
                                    mc.BriefingSubmit("ОК", new { id = "submit", @class = submitClass });
                                    output.Write("</div>\n                                ");
                                });
                            });
                        }
                    }
                    else
                    {
                        // Anonymous users who pass skip confirmation and get a plain finish link
                        // back to the cabinet list for their session.
                        m.BriefingButton(
                            "Закончить",
                            Url.Action("Briefings", "Cabinet", new { area = "Briefing", sessionId = Model.Login.Session.Id }),
                            new { style = "width: 60%; text-transform: uppercase;" });
                    }
                }
                else
                {
                    // A failed test posts loginId, resultId and attempt to Exam.Continue, so a
                    // retry keeps the same login and result and carries the attempt value forward.
                    m.MenuForm("Continue", "Exam", new { loginId = Model.Login.Id, resultId = Model.ResultId, attempt = Model.Attempt }, () =>
                    {
                        m.BriefingSubmit("Повторить инструктаж", new { style = "width: 60%; text-transform: uppercase;margin-bottom: 18px;margin-left: 20%;margin-right: 20%;margin-top: 0;" });
                    });
                }
            });

            // The journal form posts to Admin/Results.GetJournalByResult. It is hidden by the hide
            // class and has no submit button, so it is only sent when something submits it by its
            // form-journal id.
            using (Html.BeginForm("GetJournalByResult", "Admin/Results", FormMethod.Post, new { id = "form-journal", @class = "hide" }))
            {
                // The result and login ids are written as strings into hidden fields named to
                // match the action's expected parameters resultId and loginId.
                output.Write(Html.Hidden("resultId", Model.ResultId.ToString()));
                output.Write("\n        ");
                output.Write(Html.Hidden("loginId", Model.Login.Id.ToString()));
                output.Write("\n    ");
            }
        }
    }
}
