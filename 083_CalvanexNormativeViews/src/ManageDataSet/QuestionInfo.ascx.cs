/*
 * Renders one question as an encoded heading above a table of its answers from Model.TableData,
 * with sorting and paging off. The Correct column draws each cell with the "answer-result"
 * Knockout template, which is written first and shows the correct or incorrect label according to
 * the row's Correct value.
 */
namespace Calvanex.Normative.Views.ManageDataSet {
    using System.Web.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.Normative.ViewModels;
    using Calvanex.UI.Helpers;
    using Attempt = Calvanex.I18N.Domain.Attempt;

    public class QuestionInfoUserControl : CalvanexViewUserControl<QuestionInfoViewModel> {
        protected override void Render(HtmlTextWriter writer) {
            writer.Write("<script id=\"answer-result\" type=\"text/html\">\n\t<!-- ko if: Correct -->");
            writer.Write(Attempt.CorrectAnswer);
            writer.Write("\n\t<!-- /ko -->\n\n\t<!-- ko ifnot: Correct -->");
            writer.Write(Attempt.IncorrectAnswer);
            writer.Write("\n\t<!-- /ko -->\n</script>\n\t\t\n<h1>");
            writer.WriteEncodedText(Model.Question);
            writer.Write("</h1>\n<div class=\"block\">\n\t");

            var answerColumn = new ColumnOptions("Correct", Attempt.AnswerCorrect, null, true, null);
            // This template id ties the column to the script block written above, so renaming one
            // means renaming the other.
            answerColumn.TemplateId = "answer-result";

            var options = new TableOptions();
            options.TableData = Model.TableData;
            options.Sorting = false;
            options.Paging = false;
            options.Columns = new[] {
                new ColumnOptions("Text", Attempt.Answer, null, true, null),
                answerColumn
            };
            TableHelpers.Table(Html, options);

            writer.Write("</div>");
        }
    }
}
