/*
 * Writes the client templates the course dialog needs. The info icon, one per question row, calls
 * showQuestionInfo on the TreeInfo script. The delete button template calls deleteTicket on the
 * dialog's view model and is written only when the model allows deleting tickets.
 */
#pragma warning disable 1591

namespace Calvanex.CoursesManager.Views.Info
{
    using System.Web.Mvc.Html;

    /// <summary>
    /// The compiled form of CourseInfoTemplates.ascx: the question info action and the ticket delete
    /// button templates.
    /// </summary>
    public partial class CourseInfoTemplatesUserControl
    {
        public CourseInfoTemplatesUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Info/CourseInfoTemplates.ascx";
        }

        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            // AnswerResultTemplate is written into the page before this control's own templates.
            Html.RenderPartial("AnswerResultTemplate");
            @__output.Write("<script id=\"question-info-action\" type=\"text/html\">\n    <a href=\"#\" class=\"icon icon-info action\" data-bind=\"click: $.Calvanex.CoursesManager.Info.TreeInfo.showQuestionInfo\" title='");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.ViewQuestoin);
            @__output.Write("'></a>\n</script>\n\n");
            // Without this template, the course dialog's delete block, which uses the same
            // permission check, would name a template that is not in the page.
            if (Model.CanDeleteTickets) {
                @__output.Write("\n<script id=\"delete-button-template\" type=\"text/html\">\n\t    <button data-bind=\"click: deleteTicket\">");
                @__output.Write(Calvanex.I18N.Calvanex.Courses.DeleteTicket);
                @__output.Write("</button>\n    </script>\t   \n");
            }
            @__output.Write("\n");
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
    }
}
#pragma warning restore 1591
