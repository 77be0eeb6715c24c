/*
 * Renders one question: its text as a heading, its main image in a 30%-wide div, and a table of
 * its answers built by TableHelpers.Table with sorting and paging off. The Answer column is always
 * present. A Correct column using the answer-result template is added only when the question is
 * not part of a questionnaire.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;
using AttemptStrings = Calvanex.I18N.Domain.Attempt;

namespace Calvanex.Archive.Views.Archive
{
    public class QuestionInfoUserControl : CalvanexViewUserControl<ViewModels.QuestionInfoViewModel>
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // Question and QuestionMainImg are written unencoded, so they are inserted as markup.
            writer.Write("<h1>" + Model.Question + "</h1>\n<div style=\"width: 30%;\">" + Model.QuestionMainImg + "</div>\n\n");

            var columns = new List<ColumnOptions>
            {
                new ColumnOptions("Text", AttemptStrings.Answer, null, true, null)
            };
            if (!Model.IsQuestionnaire)
            {
                // TemplateId "answer-result" matches the script id emitted by the answer-result
                // template controls.
                columns.Add(new ColumnOptions("Correct", AttemptStrings.AnswerCorrect, null, true, null) { TemplateId = "answer-result" });
            }

            writer.Write("<div class=\"block\">\n    ");
            TableHelpers.Table(Html, new TableOptions
            {
                TableData = Model.TableData,
                OmitTemplates = true,
                Sorting = false,
                Paging = false,
                Columns = columns.ToArray()
            });
            writer.Write("</div>\n");
        }
    }
}
