/*
 * Writes the course dialog's markup. A settings table shows ticket count, questions per ticket and
 * allowed mistakes, followed by a ticket selector and a table of the selected ticket's questions.
 * The server writes only the labels from the I18N resources. The values are filled in the browser
 * by Knockout bindings, so the client view model must expose courseName, tickets, ticketSize,
 * maxErrors, isQuestionnaire, selectedTicket and selectedTicketTitle. The delete block is written
 * only when the server model allows deleting tickets.
 */
#pragma warning disable 1591

namespace Calvanex.CoursesManager.Views.Info
{
    using Calvanex.UI.Helpers;

    /// <summary>
    /// The compiled form of CourseInfo.ascx: the course's ticket settings, its tickets and the
    /// selected ticket's questions.
    /// </summary>
    public partial class CourseInfoUserControl
    {
        public CourseInfoUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Info/CourseInfo.ascx";
        }

        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("<div id=\"course-info\">\n\t<h1 data-bind=\"text: courseName\"></h1>\t\n\t<div class=\"block\">\n\t\t<table class=\"form-table\">\n\t\t\t<tr class=\"first\">\t\t\n\t\t\t\t<th>");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.TicketCount);
            @__output.Write("</th>\n\t\t\t\t<td data-bind=\"text: tickets().length\"></td>\n\t\t\t</tr>\t\t\n\t\t\t<tr>\t\t\n\t\t\t\t<th>");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.QuestionCountInTicket);
            @__output.Write("</th>\n\t\t\t\t<td data-bind=\"text: ticketSize\"></td>\n\t\t\t</tr>\t\n\t\t\t<tr data-bind=\"visible: !isQuestionnaire()\">\t\t\n\t\t\t\t<th>");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.ErrorCount);
            @__output.Write("</th>\n\t\t\t\t<td data-bind=\"text: maxErrors\"></td>\n\t\t\t</tr>\n\t\t\t<tr class='last'>\t\t\n\t\t\t\t<th>");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.Tickets);
            @__output.Write("</th>\n\t\t\t\t<td>\n\t\t\t\t\t<select data-bind=\"\n\t\t\t\t\t\toptions: tickets, \n\t\t\t\t\t\toptionsText: 'title', \n\t\t\t\t\t\tvalue: selectedTicket\">\n\t\t\t\t\t</select>\n\t\t\t\t</td>\n\t\t\t</tr>\t\t\t\n\t\t</table>\n\t</div>\n        \n\t<h1 data-bind=\"text: selectedTicketTitle\"></h1>\t    \n</div>\n\n<div class=\"block\">\n\t");
            // Because the init script is deferred, TreeInfo's
            // TableInitializationScript("ticket-questions") must write it later, after this dialog
            // is in the page. Sorting and paging are off, the question column is drawn with
            // question-template, and each row gets the question-info-action template.
            Html.Table(new TableOptions
            {
                DeferredInitializationScriptRendering = true,
                Sorting = false,
                Paging = false,
                Columns = new ColumnOptions[]
                {
                    new ColumnOptions("Number", Calvanex.I18N.Domain.Attempt.Number, null, true, null),
                    new ColumnOptions("Text", Calvanex.I18N.Domain.Attempt.Question, null, true, null)
                    {
                        TemplateId = "question-template"
                    }
                },
                Actions = new RowAction[] { new TemplateAction("question-info-action") }
            }, new { id = "ticket-questions" });
            @__output.Write("</div>\n\n");
            // The delete button is guarded twice: the block exists only when the server model
            // permits it, and it shows only while allowDeleteTickets is true in the browser. Its
            // button comes from delete-button-template, so CourseInfoTemplates must be rendered
            // with the same permission.
            if (Model.CanDeleteTickets) {
                @__output.Write("\n<div id=\"ticket-actions\" data-bind=\"if: allowDeleteTickets\">\n        <div data-bind=\"template: {\n            name: 'delete-button-template',\n            afterRender: pretifyButton }\">\n    \t</div>\n    </div>\n");
            }
            @__output.Write("\n");
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Registers __RenderTree as the render method, so output comes from it and not from a
            // child control tree.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
    }
}
#pragma warning restore 1591
