namespace Calvanex.Views.Shared
{
    using System.Web.Mvc;
    using System.Web.UI;

    /// <summary>
    /// The knockout template "answerTemplate" that the answer tables of the exam and preparation results
    /// name for their Answer column (the table gives it the row): the row's answer. Its markup is not in
    /// the repository; this is its plainest form, and the model the pages pass (two flags) is not read.
    /// </summary>
    public class AnswerTemplateUserControl : ViewUserControl
    {
        public AnswerTemplateUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Shared/AnswerTemplate.ascx";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<script type=\"text/html\" id=\"answerTemplate\"><span data-bind=\"text: Answer\"></span></script>\n");
        }
    }
}
