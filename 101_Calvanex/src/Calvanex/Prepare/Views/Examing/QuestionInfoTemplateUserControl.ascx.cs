/*
 * Writes one fixed Knockout template that shows a question together with its correct answers. The
 * markup holds no server data; every value comes from bindings resolved on the client. The client
 * view model supplies question, questionMainImg, hasQuestionMainImg, answerType, an answers array
 * whose items have IsCorrect and AnswerText, and a root getHtmlForMatchedAnswer. Labels come from
 * $.i18n.t keys, so they follow the client's translation setup. Render writes the template string
 * unchanged, with no model or request state involved.
 */
using System.Web.Mvc;
using System.Web.UI;

namespace Calvanex.Prepare.Views.Examing
{
    /// <summary>
    /// An untyped ViewUserControl; nothing in it reads a model.
    /// </summary>
    public class QuestionInfoTemplateUserControl : ViewUserControl
    {
        /// <summary>
        /// answerType picks one heading and one answer layout: 0 and 1 share the answers heading,
        /// and 2, 3 and 4 each have their own. In 0, every answer is listed, correct ones get a
        /// filled radio mark and the rest are greyed with a disabled mark. In 1, correct ones show
        /// only text and the rest get an empty box icon. 2 lists the answers in array order, 3 has
        /// getHtmlForMatchedAnswer build each table row from the answer text, and 4 boxes each
        /// answer. Any other value shows no heading and an empty answer area. Html bindings insert
        /// text as markup.
        /// </summary>
        private const string Template = @"<div id=""show-question-info"">
    <div class=""row inside-table-row"">
        <div class=""answer-container container-fluid"">
            <div class=""row justify-content-start"">
                <div class=""col-12 pe-4"">
                    <div class=""field-title"" data-bind=""text: $.i18n.t('questionText')""></div>
                    <div class=""question"" data-bind=""html: question""></div>
                    <!--ko if: hasQuestionMainImg(questionMainImg())-->
                    <div data-bind=""html: questionMainImg()""></div>
                    <!-- /ko -->
                    <!-- ko if: answerType() == 0 || answerType() == 1  -->
                    <div class=""answer-title"" data-bind=""text: $.i18n.t('answers')""></div>
                    <!-- /ko  -->
                    <!-- ko if: answerType() == 2 -->
                    <div class=""answer-title"" data-bind=""text: $.i18n.t('correctSequence')""></div>
                    <!-- /ko  -->
                    <!-- ko if: answerType() == 3 -->
                    <div class=""answer-title"" data-bind=""text: $.i18n.t('correctMatched')""></div>
                    <!-- /ko  -->
                    <!-- ko if: answerType() == 4 -->
                    <div class=""answer-title"" data-bind=""text: $.i18n.t('correctHandWritten')""></div>
                    <!-- /ko  -->
                    <div class=""answer-content"">
                        <!-- ko if: answerType() == 0 -->
                        <div data-bind=""foreach: answers"">
                            <div data-bind=""css: { 'correct': IsCorrect() }"" style=""padding-bottom: 5px;"">
                                <div class=""result answer"" data-bind=""css: {'disable-text no-border': !IsCorrect() }"">
                                    <div class=""row"">
                                        <div class=""col-auto p-0 radio-container"">
                                            <div class=""radio-mark"" data-bind=""css: {'disabled': !IsCorrect() }"">
                                                <!-- ko if: IsCorrect()-->
                                                <svg xmlns=""http://www.w3.org/2000/svg"" width=""20"" height=""20"" viewBox=""0 0 24 24"">
                                                    <path d=""M12 7c-2.76 0-5 2.24-5 5s2.24 5 5 5 5-2.24 5-5-2.24-5-5-5zm0-5C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.42 0-8-3.58-8-8s3.58-8 8-8 8 3.58 8 8-3.58 8-8 8z"" />
                                                </svg>
                                                <!-- /ko  -->
                                                <!-- ko ifnot: IsCorrect()-->
                                                <div class=""radio-button-disabled""></div>
                                                <!-- /ko  -->
                                            </div>
                                        </div>
                                        <div class=""col ps-0 answer-content"" data-bind=""html: AnswerText()""></div>
                                    </div>
                                </div>
                            </div>
                        </div>
                        <!-- /ko  -->

                        <!-- ko if: answerType() == 1 -->
                        <div data-bind=""foreach: answers"">
                            <div data-bind=""css: { 'correct': IsCorrect() }"" style=""padding-bottom: 5px;"">
                                <div class=""result answer multiple-answer"" data-bind=""css: {'disable-text no-border': !IsCorrect() }"">
                                    <div class=""row"" style=""align-items: center"">
                                        <!-- ko if: IsCorrect()-->
                                        <div class=""col ps-0 answer-content"">
                                            <div data-bind=""html: AnswerText()""></div>
                                        </div>
                                        <!-- /ko  -->
                                        <!-- ko ifnot: IsCorrect()-->
                                        <div class=""col-auto p-0"">
                                            <div style=""margin-left: 19px; margin-right: 9px;"">
                                                <svg fill=""#90a4ae"" height=""24"" viewBox=""0 0 24 24"" width=""24"" xmlns=""http://www.w3.org/2000/svg"">
                                                    <path d=""M19 5v14H5V5h14m0-2H5c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2z""/>
                                                    <path d=""M0 0h24v24H0z"" fill=""none""/>
                                                </svg>
                                            </div>
                                        </div>
                                        <div class=""col ps-0"" data-bind=""html: AnswerText()""></div>
                                        <!-- /ko  -->
                                    </div>
                                </div>
                            </div>
                        </div>
                        <!-- /ko  -->

                        <!-- ko if: answerType() == 2 -->
                        <div class=""correct"">
                            <div class=""result answer sorted-answer"">
                                <div class=""row"">
                                    <div class=""col ps-0 answer-content"">
                                        <ul data-bind=""foreach: answers"">
                                            <li data-bind=""html: AnswerText()""></li>
                                        </ul>
                                    </div>
                                </div>
                            </div>
                        </div>
                        <!-- /ko  -->

                        <!-- ko if: answerType() == 3 -->
                        <div class=""correct"" style=""padding-bottom: 5px;"">
                            <div class=""result answer matched-answer"">
                                <div class=""row"">
                                    <div class=""col ps-0 answer-content"">
                                        <table>
                                            <tbody data-bind=""foreach: answers"">
                                                <tr data-bind=""html: $root.getHtmlForMatchedAnswer(AnswerText())""></tr>
                                            </tbody>
                                        </table>
                                    </div>
                                </div>
                            </div>
                        </div>
                        <!-- /ko  -->

                        <!-- ko if: answerType() == 4 -->
                        <div class=""correct"" data-bind=""foreach: answers"">
                            <div class=""result answer hand-writen-answer"" style=""margin-bottom: 5px;"">
                                <div class=""row"">
                                    <div class=""col ps-0 answer-content"" data-bind=""html: AnswerText()""></div>
                                </div>
                            </div>
                        </div>
                        <!-- /ko  -->
                    </div>
                </div>
            </div>
        </div>
    </div>
</div>
";

        public QuestionInfoTemplateUserControl()
        {
            // Sets the app-relative path the control reports as its source.
            AppRelativeVirtualPath = "~/Views/Examing/QuestionInfoTemplate.ascx";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The same constant is written on every render, and since the base Render is not
            // called, only this string is output. It must go out verbatim: the ko and /ko comment
            // pairs are Knockout control flow, so each opening comment needs its closing partner
            // for the bindings to apply.
            writer.Write(Template);
        }
    }
}
