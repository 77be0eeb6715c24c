/*
 * Emits the Knockout template attempt-passed, which renders nothing until Finished is true.
 * IsReportV2 chooses between the PassedV2 and NotPassedV2 texts and the Passed and Failed texts.
 * Each branch then uses WritePassedBlock to show one of its pair according to Passed.
 */
using System.Web.Mvc;
using System.Web.UI;
using AttemptStrings = Calvanex.I18N.Domain.Attempt;

namespace Calvanex.Archive.Views.Shared
{
    public class AttemptPassedTemplateUserControl : ViewUserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<script id=\"attempt-passed\" type=\"text/html\">\n\t<!-- ko if: Finished -->");

            writer.Write("\n\t\t<!-- ko if: IsReportV2 -->");
            WritePassedBlock(writer, AttemptStrings.PassedV2, AttemptStrings.NotPassedV2);
            writer.Write("\n\t\t<!-- /ko -->");

            writer.Write("\n\t\t<!-- ko ifnot: IsReportV2 -->");
            WritePassedBlock(writer, AttemptStrings.Passed, AttemptStrings.Failed);
            writer.Write("\n\t\t<!-- /ko -->");

            writer.Write("\n\t<!-- /ko -->\t\t\n</script>");
        }

        /// <summary>
        /// Writes a complementary if and ifnot pair on Passed, so exactly one of the two texts
        /// shows inside the enclosing branch.
        /// </summary>
        private static void WritePassedBlock(HtmlTextWriter writer, string passedText, string failedText)
        {
            writer.Write("\n\t\t\t<!-- ko if: Passed -->" + passedText + "\n\t\t\t<!-- /ko -->\n\t\t");
            writer.Write("\n\t\t\t<!-- ko ifnot: Passed -->" + failedText + "\n\t\t\t<!-- /ko -->");
        }
    }
}
