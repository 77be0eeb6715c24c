#pragma warning disable 1591

using System.Linq;

namespace Calvanex.Prepare.Views.Content
{
    /// <summary>
    /// Renders the question list for a tag as an HTML ordered list. Each item holds the
    /// HTML-encoded question text and an answers block behind a clickable toggle. If there are no
    /// questions, it writes an italic localized empty-list message instead. Unlike the page
    /// classes, the control has no master or file dependencies. FrameworkInitialize only installs
    /// __RenderTree as the single render delegate, so all output comes from that one method.
    /// </summary>
    public class ShowQuestionsByTagUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Prepare.ViewModels.Content.ContentShowQuestionsByTagViewModel>
    {
        private static bool @__initialized;
        private static object @__stringResource;
        /// <summary>
        /// Static, so a value assigned through one instance applies to all instances of this
        /// control.
        /// </summary>
        private static int @__autoHandlers;

        public ShowQuestionsByTagUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Content/ShowQuestionsByTag.ascx";
            if (@__initialized == false)
            {
                @__initialized = true;
            }
        }

        [System.Obsolete]
        protected override int AutoHandlers
        {
            get { return @__autoHandlers; }
            set { @__autoHandlers = value; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            // Questions must not be null; Any() throws ArgumentNullException on a null sequence.
            if (this.Model.Questions.Any())
            {
                @__output.Write("<div class=\"ispring-questions\">\n    <ol type=\"1\">\n        ");

                foreach (var question in this.Model.Questions)
	{
                @__output.Write("<li>\n            <div class=\"ispring-question-text\">");

            // Encoding keeps markup in question text from being interpreted by the browser.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(question.Text));

                // The up arrow starts hidden; the inline jQuery toggles the answer text and both
                // icons together, so the down and up arrows swap on each click.
                @__output.Write("</div>\n            <div class=\"ispring-question-answers\">\n                <div class=\"icon icon-arrows-down\"></div>\n                <div class=\"icon icon-arrows-up\" style=\"display: none;\"></div>\n                <span class=\"ispring-question-answers-toggle\" \r\n                    onclick=\"$(this)\r\n                    .parent()\r\n                    .find(\'.ispring-question-answers-text, .icon\')\r\n                    .toggle();\">");

            @__output.Write(Calvanex.I18N.Calvanex.Prepare.ToggleQuestionAnswers);

                @__output.Write("</span>\n                <div class=\"ispring-question-answers-text\">\n                    <div class=\"block\">\n                        <table id=\"question-table\" class=\"form-table question-font\" cellspacing=\"0\" cellpadding=\"0\">\n                            <tbody>\n                            ");


                // A question with no answers still gets its table, just with an empty tbody.
                foreach (var answer in question.Answers)
                {
                    // Last() re-walks Answers for every answer, and any answer equal by == to the
                    // final one also gets the "last" row class; for answers A, B, C only C's row
                    // does.
                    if (answer == question.Answers.Last())
                    {

                @__output.Write("<tr class=\"last\">\n                                ");


                    }
                    else
                    {

                @__output.Write("<tr>\n                                ");


                    }

                @__output.Write("<td>");


                    // Answer text is encoded like question text before going into the cell.
                    @__output.Write(System.Web.HttpUtility.HtmlEncode(answer.Text));

            @__output.Write("</td>\n                                    </tr>\n                                ");
}

                @__output.Write("</tbody>\n                        </table>\n                    </div>\n                </div>\n            </div>\n        </li>\n        ");
}

                @__output.Write("</ol>\n</div>\n");

            }
            else
            {
                @__output.Write("<i>");

            // The empty message comes from the Documents resource section, not the Prepare one
            // used for the toggle label.
            @__output.Write(Calvanex.I18N.Calvanex.Documents.EmptyQuestionsList);

                @__output.Write("</i>\n");

            }
        }

        private void @__BuildControlTree(global::Calvanex.Prepare.Views.Content.ShowQuestionsByTagUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(@__RenderTree);
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }

    }

}

#pragma warning restore 1591
