/*
 * Renders one quiz question. A div identified by the question's Id holds the question text and its
 * answers in shuffled order, each inside a BriefingCheckbox. A trailing script attaches the
 * question jQuery plugin to that div. The question text is rendered into a memory buffer and then
 * written out as UTF-8, while each answer renders straight through the checkbox callback.
 */
extern alias webpages;
using System;
using System.Web.Mvc;
using System.Linq;
// MVC 3 forwards TagBuilder and TagRenderMode to System.Web.WebPages, referenced under this alias.
using TagBuilder = webpages::System.Web.Mvc.TagBuilder;
using TagRenderMode = webpages::System.Web.Mvc.TagRenderMode;

namespace Calvanex.Briefing.UI
{
    public static class QuestionExtensions
    {
        /// <summary>
        /// One Random instance serves every call. Random is not thread-safe, so each use below
        /// takes a lock on it.
        /// </summary>
        static Random _rand = new Random();

        public static void RenderQuestion(this HtmlHelper html, BriefingQuestion question)
        {
            var writer = html.ViewContext.Writer;
            var output = new System.IO.MemoryStream();

            var divId = string.Format("Question-{0}", question.Id);
            var divQuestion = new TagBuilder("div");
            divQuestion.MergeAttribute("id", divId);
            divQuestion.AddCssClass("question");
            if (question.AnswerType == Courses.CourseAnswerType.Multiple)
                divQuestion.AddCssClass("multiple-choice");

            writer.Write(divQuestion.ToString(TagRenderMode.StartTag));
            {
                #region question

                writer.Write("<div class=\"question-text\">");
                {
                    writer.Write("<div class=\"question-text-wrapper\">");
                    question.RenderText(output);
                    // The buffer is decoded as UTF-8, so RenderText must write UTF-8 bytes.
                    writer.Write(System.Text.Encoding.UTF8.GetString(output.ToArray()));
                    writer.Write("</div>");
                }
                writer.Write("</div>");

                #endregion

                #region answers
                writer.Write("<div class=\"question-answers\">");
                {
                    writer.Write("<div class=\"question-answers-wrapper\">");
                    // OrderBy computes one random key per answer, so the order changes on every
                    // render.
                    foreach (var answerEntry in question.Answers.OrderBy(o => { lock (_rand) return _rand.Next(); }))
                    {
                        // Despite its name, isCorrect is true for a wrong answer, and only while
                        // GodMode is on. It marks that answer with the answer-incorrect class.
                        var isCorrect = Calvanex.Core.CalvanexApplication.GodMode && !answerEntry.IsCorrect;
                        var answerClass = isCorrect ? "answer answer-incorrect" : "answer";

                        // data-number carries the answer's own number, which does not depend on
                        // its shuffled position.
                        writer.Write("<div class=\"{1}\" data-number=\"{0}\">", answerEntry.Number, answerClass);

                        html.BriefingCheckbox(s =>
                        {
                            answerEntry.RenderText(s);
                        });

                        writer.Write("</div>");
                    }
                    writer.Write("</div>");
                }
                writer.Write("</div>");
                #endregion
            }
            writer.Write(divQuestion.ToString(TagRenderMode.EndTag));

            writer.Write("<script type=\"text/javascript\">");
            // The doubled braces write a literal object literal, for example {questionId:'7'} for
            // a question with Id 7.
            writer.Write("$('#{0}').question({{questionId:'{1}'}});", divId, question.Id);
            writer.Write("</script>");
        }
    }
}
