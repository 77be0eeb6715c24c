/*
 * Renders the competition results page inside the CompetitionAdmin master. The content placeholder
 * gets a link that opens CompetitionTable/Print in a new tab, a heading, and a results table drawn
 * by Html.Table. The table pulls its rows from GetResultsData, sorts by Place by default, and lets
 * the user show all rows on one page. Its five columns map data fields (Place, Name,
 * QuestionCount, QuestionAnswered, QuestionError) to localized header text.
 */
#pragma warning disable 1591

namespace Calvanex.Competition.Views.CompetitionTable
{
    using System.Web.Mvc;
    using Calvanex.I18N.Calvanex;
    using Calvanex.UI.Helpers;

    /// <summary>
    /// The compiled form of CompetitionTable/GetResults.aspx: the print link and the competition's
    /// results table (place, table, questions asked, answered and wrong) in the CompetitionAdmin
    /// master page.
    /// </summary>
    public class GetResultsPage : Calvanex.Core.Mvc.CalvanexViewPage<object>
    {
        public GetResultsPage()
        {
            this.AppRelativeVirtualPath = "~/Views/CompetitionTable/GetResults.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/CompetitionAdmin.master";
            InitializeCulture();
            // Only the content placeholder is filled, so any other placeholder of the master keeps
            // the master's own default content.
            AddContentTemplate("Calvanex_Competition_Content", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Competition_Content)));
            Request.ValidateInput();
        }

        private void Render_Calvanex_Competition_Content(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n\t\n    <div class=\"print-block\" style=\"height: 19px;\">\n        <a href=\"");
            // The action URL is HTML-encoded before it goes into the href attribute, so an
            // ampersand in a query string is written as &amp;.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Url.Action("Print", "CompetitionTable")));
            @__output.Write("\" target=\"_blank\" class=\"right\">\n            <span class=\"print-link\">");
            @__output.Write(Calvanex.I18N.PlatformShared.PrintLink);
            @__output.Write("</span>\n            <div class=\"icon icon-print\"></div>\n        </a>\n    </div>\n\n    <h1>");
            @__output.Write(CompetitionSettings.Results);
            // The heading text and the print link text are localized resource strings. The table
            // helper that follows writes its markup straight into this div.
            @__output.Write("</h1>\t\t\n\t\n    <div class=\"block\">\n\t\t");
            // The table helper writes the table itself (it returns nothing).
            Html.Table(new Calvanex.UI.Helpers.TableOptions
        {
            SelectUrl = Url.Action("GetResultsData"),
            DefaultSortColumn = "Place",
            PagingAllowAll = true,
            Columns = new[] {
                new Calvanex.UI.Helpers.ColumnOptions("Place", CompetitionTable.Place),
                new Calvanex.UI.Helpers.ColumnOptions("Name", CompetitionTable.Name),
                new Calvanex.UI.Helpers.ColumnOptions("QuestionCount", CompetitionTable.QuestionCount),
                new Calvanex.UI.Helpers.ColumnOptions("QuestionAnswered", CompetitionTable.QuestionAnswered),
                new Calvanex.UI.Helpers.ColumnOptions("QuestionError", CompetitionTable.QuestionError) }
        });
            @__output.Write("\n    </div>\n\n");
        }
    }
}
#pragma warning restore 1591
