/*
 * Emits a Knockout template with id answer-result that chooses only on Correct: CorrectAnswer if
 * true, IncorrectAnswer otherwise. IsAnswered is not read, so an unanswered row shows
 * IncorrectAnswer. It shares its script id with the doT answer-result controls.
 */
using System.Web.Mvc;
using System.Web.UI;
using AttemptStrings = Calvanex.I18N.Domain.Attempt;

namespace Calvanex.Archive.Views.Shared
{
    public class AnswerResultTemplateUserControl : ViewUserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<script id=\"answer-result\" type=\"text/html\">");
            writer.Write("\n\t<!-- ko if: Correct -->" + AttemptStrings.CorrectAnswer + "\n\t<!-- /ko -->\n");
            writer.Write("\n\t<!-- ko ifnot: Correct -->" + AttemptStrings.IncorrectAnswer + "\n\t<!-- /ko -->");
            writer.Write("\n</script>");
        }
    }
}
