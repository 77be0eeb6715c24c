/*
 * Emits the doT form of answer-result with two outcomes: CorrectAnswer when Correct unwraps to
 * truthy, and IncorrectAnswer otherwise. IsAnswered is not checked. Correct may be a plain value
 * or an observable.
 */
using System.Web.UI;
using System.Web.Mvc;
using AttemptStrings = Calvanex.I18N.Domain.Attempt;

namespace Calvanex.Archive.Views.Shared
{
    public class AnswerResultTemplate_doTUserControl : ViewUserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<script id=\"answer-result\" type=\"text/html\">\n\t{{? ko.utils.unwrapObservable(it.$data.Correct) }}\t\t\n\t");
            writer.Write(AttemptStrings.CorrectAnswer);
            writer.Write("\n\t{{??}}\t\n\t");
            writer.Write(AttemptStrings.IncorrectAnswer);
            writer.Write("\n\t{{?}}\t\t\n</script>");
        }
    }
}
