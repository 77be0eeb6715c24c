/*
 * Renders the details of one exam question: its text as a heading, its main image in a block 30%
 * wide, and a table listing each answer with whether it is correct.
 */
using System.Web.UI;
using Calvanex.Archive.ViewModels;
using Calvanex.UI.Helpers;
using Calvanex.Domain.Exam;
using Calvanex.Core;
using Calvanex.Core.Mvc;
using Calvanex.I18N.Domain;

namespace Calvanex.Prepare.Views.StHome
{
    public class QuestionHistoryInfoUserControl : CalvanexViewUserControl<QuestionInfoViewModel>
    {
        public QuestionHistoryInfoUserControl()
        {
            AppRelativeVirtualPath = "~/Views/StHome/QuestionHistoryInfo.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderTree);
        }

        private void RenderTree(HtmlTextWriter output, Control container)
        {
            output.Write("<h1>");
            output.Write(Model.Question);
            output.Write("</h1>\n<div style=\"width: 30%;\">");
            output.Write(Model.QuestionMainImg);
            output.Write("</div>\n<div class=\"block\">\n    ");
            // Sorting and paging are off, so rows appear in the order of Model.TableData on a
            // single page; the Correct column renders through the template with id answer-result
            // rather than as its raw value.
            Html.Table(new TableOptions
            {
                TableData = Model.TableData,
                OmitTemplates = true,
                Sorting = false,
                Paging = false,
                Columns = new[]
                {
                    new ColumnOptions("Text", Calvanex.I18N.Domain.Attempt.Answer, null, true, null),
                    new ColumnOptions("Correct", Calvanex.I18N.Domain.Attempt.AnswerCorrect, null, true, null) { TemplateId = "answer-result" }
                }
            });
            output.Write("</div>");
        }
    }
}
