/*
 * Emits the doT template attempt-passed-doT: nothing unless Finished, then Passed or Failed.
 * Finished and Passed are called as functions, so the data must provide them as observables or
 * functions. There is no IsReportV2 branch here.
 */
using System.Web.UI;
using System.Web.Mvc;
using AttemptStrings = Calvanex.I18N.Domain.Attempt;

namespace Calvanex.Archive.Views.Shared
{
    public class AttemptPassedTemplate_doTUserControl : ViewUserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<script id=\"attempt-passed-doT\" type=\"text/html\">\t\t\n\t{{? it.$data.Finished() }}\t\n\t\t{{? it.$data.Passed() }}\t\t\n\t\t");
            writer.Write(AttemptStrings.Passed);
            writer.Write("\n\t\t{{??}}\n\t\t");
            writer.Write(AttemptStrings.Failed);
            writer.Write("\n\t\t{{?}}\n\t{{?}}\n</script>");
        }
    }
}
