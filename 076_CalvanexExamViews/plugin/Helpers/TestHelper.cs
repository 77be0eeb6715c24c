using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.Domain.Common.Questions;
using Calvanex.Exam.ViewModels.LmsIntegration;
using Calvanex.Web.Controllers.ViewModels;

namespace Calvanex.Exam.Helpers
{
    /// <summary>
    /// The exam question's form (Test/Test, LmsIntegration/ExamQuestion).
    /// </summary>
    public static class TestHelper
    {
        /// <summary>
        /// The fields of the current question's answer form: the attempt and the time limit (#TimeLimit), the
        /// question's text, its answers (radio buttons for a single answer, check boxes for several, the given
        /// ones checked) and the #Next and #Stop buttons the page's script drives. The model is the page's
        /// TestViewModel, or the one an LMS integration view carries.
        /// </summary>
        public static MvcHtmlString QuestionForm(HtmlHelper html)
        {
            var model = html.ViewData.Model as TestViewModel;
            if (model == null)
            {
                var integration = html.ViewData.Model as LmsIntegrationViewModel<TestViewModel>;
                model = integration != null ? integration.RealModel : null;
            }
            if (model == null)
            {
                return MvcHtmlString.Empty;
            }

            var output = new StringBuilder();
            output.Append(html.Hidden("AttemptId", model.AttemptId));
            output.Append(html.Hidden("TimeLimit", model.TimeLimit));

            var question = model.Question;
            if (question != null)
            {
                output.Append(html.Hidden("QuestionId", question.UniqueId));
                output.AppendFormat("<div class=\"question\">{0}</div>", HttpUtility.HtmlEncode(question.Text));

                var inputType = question.AnswerType == CourseAnswerType.Single ? "radio" : "checkbox";
                var given = model.GivenAnswers ?? new int[0];
                output.Append("<div class=\"answers\">");
                foreach (var answer in question.Answers ?? new Calvanex.Domain.Exam.Entities.CachedAnswer[0])
                {
                    var id = "answer-" + answer.Number;
                    output.AppendFormat(
                        "<div class=\"answer\"><input type=\"{0}\" name=\"GivenAnswers\" id=\"{1}\" value=\"{2}\"{3} /><label for=\"{1}\">{4}</label></div>",
                        inputType, id, answer.Number, given.Contains(answer.Number) ? " checked=\"checked\"" : String.Empty, HttpUtility.HtmlEncode(answer.Text));
                }
                output.Append("</div>");
            }

            output.AppendFormat(
                "<div class=\"buttons\"><input type=\"submit\" id=\"Next\" value=\"{0}\" /><input type=\"button\" id=\"Stop\" value=\"{1}\" /></div>",
                HttpUtility.HtmlAttributeEncode(Calvanex.I18N.Calvanex.Exam.AnswerButton), HttpUtility.HtmlAttributeEncode(Calvanex.I18N.Calvanex.Exam.StopButton));
            return MvcHtmlString.Create(output.ToString());
        }
    }
}
