/*
 * Emits the Knockout template answer-prepare-result. If Correct, it shows ResultReceived for a
 * questionnaire and CorrectAnswer otherwise. If not Correct, it shows IncorrectAnswer when
 * answered and NotAnswered when not. IsQuestionnaire is checked only in the Correct branch.
 */
using System.Web.Mvc;
using System.Web.UI;
using AttemptStrings = Calvanex.I18N.Domain.Attempt;

namespace Calvanex.Archive.Views.Shared
{
    public class AnswerPrepareResultTemplateUserControl : ViewUserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // The text/html type stops the browser from running the block; Knockout reads it by
            // its id.
            writer.Write("<script id=\"answer-prepare-result\" type=\"text/html\">\n\t<!-- ko if: Correct -->");
            writer.Write("\n\t\t<!-- ko if: IsQuestionnaire -->" + AttemptStrings.ResultReceived + "\n\t\t<!-- /ko -->");
            writer.Write("\n\t\t<!-- ko ifnot: IsQuestionnaire -->" + AttemptStrings.CorrectAnswer + "\n\t\t<!-- /ko -->");
            writer.Write("\n\t<!-- /ko -->\n\n\t<!-- ko ifnot: Correct -->");
            writer.Write("\n\t\t<!-- ko if: IsAnswered -->" + AttemptStrings.IncorrectAnswer + "\n\t\t<!-- /ko -->");
            writer.Write("\n\t\t<!-- ko ifnot: IsAnswered -->" + AttemptStrings.NotAnswered + "\n\t\t<!-- /ko -->");
            writer.Write("\n\t<!-- /ko -->\n</script>");
        }
    }
}
