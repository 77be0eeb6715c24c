/*
 * Renders an incident's page images as div blocks and adds a click script that reloads them. Each
 * div holds an image from GetPageImage for one page value in Model.PagesList. Clicking any page
 * posts to ShowPages and replaces the contents of #columns-box with the returned HTML.
 */
using System.Web.Mvc;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.ShowIncident.ViewModels;

namespace Calvanex.ShowIncident.Views.ShowIncident
{
    public class ShowPagesUserControl : CalvanexViewUserControl<ShowPagesViewModel>
    {
        public ShowPagesUserControl()
        {
            AppRelativeVirtualPath = "~/Views/ShowIncident/ShowPages.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Rendering goes entirely through RenderPages; no child controls are built.
            SetRenderMethodDelegate(RenderPages);
        }

        private void RenderPages(HtmlTextWriter output, Control container)
        {
            output.Write("\n");
            // pageNumber is a 1-based position that picks the div classes. With three pages, the
            // first gets "page first", the second "page" and the third "page last". A single page
            // gets only "page first", because that branch is checked first.
            int pageNumber = 1;
            foreach (int page in Model.PagesList)
            {
                if (pageNumber == 1)
                {
                    output.Write("<div id=\"left-page\" class=\"page first\">\n\t");
                }
                else if (pageNumber == Model.PagesList.Count)
                {
                    output.Write("<div id=\"right-page\" class=\"page last\">\n\t");
                }
                else
                {
                    output.Write("<div id=\"left-page\" class=\"page\">\n\t");
                }
                output.Write("<img height=\"1012px\" src=\"");
                output.Write(Url.Action("GetPageImage", new { page = page, incidentId = Model.IncidentId }));
                output.Write("\"/>\n\t</div>\t\n\t");
                pageNumber++;
            }
            // A click on the "first" page sends next=false and any other page sends next=true.
            // Every click also sends count=2, Model.LastId and Model.IncidentId.
            output.Write("<script type=\"text/javascript\">\n\t$(\".page\").click(function(){\n\t\tvar next = true;\n\t\tif($(this).hasClass(\"first\")){\n\t\t\tnext = false;\n\t\t}\n\t\t$.post('");
            output.Write(Url.Action("ShowPages"));
            output.Write("', 'count=2&lastId=' + ");
            output.Write(Model.LastId);
            output.Write(" +'&incidentId=");
            output.Write(Model.IncidentId);
            output.Write("&next=' + next, function(html) {\n\t\t\t\t$(\"#columns-box\").html(html);\n\t\t})\n\t})\t\n</script>\t\n");
        }
    }
}
