/*
 * Writes each string of Model.HeadingList as its own heading-element div, through a render
 * delegate installed when the control tree is built instead of through markup.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;

namespace Calvanex.ShowInstruction.Views.Shared.ShowInstruction
{
    public class ShowHeadingUserControl : CalvanexViewUserControl<ShowHeadingViewModel>
    {
        public ShowHeadingUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Shared/ShowInstruction/ShowHeading.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderHeadings);
        }

        private void RenderHeadings(HtmlTextWriter output, Control container)
        {
            foreach (string heading in Model.HeadingList)
            {
                output.Write("<div class=\"heading-element\">");
                // Text is HTML-encoded before writing; an empty list writes nothing.
                output.WriteEncodedText(heading);
                output.Write("</div>\n");
            }
        }
    }
}
