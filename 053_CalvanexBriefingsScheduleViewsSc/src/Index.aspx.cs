/*
 * Builds a page that shows workers' briefing schedules for one subdivision inside a shared master
 * page. ASP.NET calls FrameworkInitialize, which runs BuildControlTree; that method sets the
 * master page and registers six named content templates. The CSS template adds its markup when the
 * template is instantiated. The other five hand rendering to the Render* methods, which run at
 * render time and read Model.Period, Model.SubdivisionId and Model.Data. The sidebar tabs link
 * back to Schedule/Index with a different period and the same subdivision, and each worker heading
 * links to Auth/NewSession.
 */
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Briefing.UI;
using Calvanex.BriefingsSchedule.ViewModels;
using ScheduleStrings = Calvanex.BriefingsSchedule.I18N.Schedule;

namespace Calvanex.BriefingsSchedule.Views.Schedule
{
    /// <summary>
    /// Index.aspx 的类
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.BriefingsSchedule.ViewModels.BriefingScheduleViewModel>, IRequiresSessionState
    {
        /// <summary>
        /// The content template names registered in BuildControlTree are matched against the
        /// placeholder ids of this master page, and ASP.NET throws if a content name has no
        /// matching placeholder.
        /// </summary>
        private const string MasterPage = "/Views/Shared/BriefingTouchWithSidebar.master";

        public IndexPage()
        {
            // The page reports this app-relative path as its own location.
            AppRelativeVirtualPath = "~/Views/Schedule/Index.aspx";
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        protected DefaultProfile Profile
        {
            // This is a direct cast, so it throws InvalidCastException if the configured profile
            // is not a DefaultProfile.
            get { return (DefaultProfile)Context.Profile; }
        }

        protected override void FrameworkInitialize()
        {
            // The base initialization runs first, so the framework is set up before the control
            // tree is built.
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            // ASP.NET only accepts a MasterPageFile assigned before PreInit finishes, and it
            // throws on a later assignment; FrameworkInitialize runs early enough.
            MasterPageFile = MasterPage;
            InitializeCulture();

            IParserAccessor parser = this;
            // BuildCss adds its literal as soon as the template is instantiated. The later
            // templates only set a render delegate, so their markup is produced at render time
            // from the model as it is then. The literal controls in between emit only whitespace.
            AddContentTemplate("Briefing_Css", new CompiledTemplateBuilder(BuildCss));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_Js", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderScripts)));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_Sidebar", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderSidebar)));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_SidebarFooter", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderSidebarFooter)));
            parser.AddParsedSubObject(new LiteralControl("\n\t\n"));
            AddContentTemplate("Briefing_Content", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderContent)));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_ContentFooter", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderContentFooter)));
            parser.AddParsedSubObject(new LiteralControl("\n"));
        }

        private void BuildCss(Control container)
        {
            IParserAccessor parser = container;
            // The markup is static. At widths of 991px or less it shrinks the tabs, makes #content
            // grow with its content and sizes the buttons to 59px. Browsers without
            // ::-webkit-scrollbar get scrollbar-width and scrollbar-color, while the others get
            // styled webkit scrollbar pseudo-elements.
            parser.AddParsedSubObject(new LiteralControl("\n\t<style type=\"text/css\">\n\t.tab { height: 150px; }\n    #content { min-height: 850px; } /* Для small и extra small (ширина <= 992px) устройств */\n\t.briefing-table-body .grouping h1 { margin: 0; }\n\t.briefing-table-body .grouping h2 { color: #596f86; }\n    @media (min-width: 992px) {\n        #content {\n            border-top-left-radius: 0;\n        }\n\t}\n\t\n\t@media only screen and (max-width: 991px) {\n\t\t.briefing-button.sidebar-system-button {\n\t\t\theight: 59px !important;\n\t\t\tpadding: 7px;\n\t\t}\n\t\t.tab { \n\t\t\theight: 48px;\n\t\t\tmargin-bottom: 10px;\n\t\t}\n\t\t#content { \n\t\t\tmin-height: 100% !important;\n\t\t\theight: auto;\n\t\t}\n\n\t\t@-moz-document url-prefix() {\n\t\t\t#content {\n\t\t\t\theight: auto;\n\t\t\t}\n\t\t}\n\n\t\ttr.grouping td {\n\t\t\tpadding-left: 30px;\n\t\t\tpadding-top: 16px;\n\t\t\tpadding-bottom: 16px;\n\t\t}\n\n\t\th1 {\n\t\t\tfont-family: Arial;\n\t\t\tfont-size: 20px;\n\t\t\tfont-weight: bold;\n\t\t\tfont-stretch: condensed;\n\t\t\tfont-style: normal;\n\t\t\tline-height: normal;\n\t\t\tletter-spacing: normal;\n\t\t\ttext-align: left;\n\t\t}\n\n\t\th2 {\n\t\t\tfont-family: Arial;\n\t\t\tfont-size: 12px;\n\t\t\tfont-weight: 500;\n\t\t\tfont-stretch: condensed;\n\t\t\tfont-style: normal;\n\t\t\tline-height: normal;\n\t\t\tletter-spacing: normal;\n\t\t\ttext-align: left;\n\t\t}\n\n\t\t.briefing-button, .briefing-checkbox {\n\t\t\theight: 59px;\n\t\t\tpadding: 7px;\n\t\t}\n\t\t\n        @supports not selector(::-webkit-scrollbar) {\n            #content {\n                scrollbar-width: thin;\n                scrollbar-color: #2d89dc #fdfdfd;\n            }\n        }\n        @supports selector(::-webkit-scrollbar) {\n            #content::-webkit-scrollbar {\n                width: 6px;\n            }\n            #content::-webkit-scrollbar-track {\n                background-color: #e8e8e8;\n                border-radius: 20px;\n            }\n            #content::-webkit-scrollbar-thumb {\n                background-color: #2d89dc;\n                border-radius: 20px;\n                border: 3px solid rgba(255, 255, 255, 1);\n            }\n        }\n\t}\n\t</style>\t\t\t\n"));
        }

        private void RenderScripts(HtmlTextWriter output, Control container)
        {
            output.Write("\n\t<script type=\"text/javascript\" src=\"");
            // Url.Content maps the leading ~ to the application root, so the script path stays
            // correct when the site runs under a virtual directory.
            output.Write(Url.Content("~/Scripts/Calvanex.ViewModels.js"));
            output.Write("\"></script>\t\t\n");
        }

        private void RenderSidebar(HtmlTextWriter output, Control container)
        {
            output.Write("\n\t");
            // Each tab is marked active only when Model.Period equals its own ActiveTab value;
            // with Period = CurrentMonth, only the second tab is active. Every link repeats
            // Model.SubdivisionId, so changing the period keeps the same subdivision. The tab
            // labels are fixed literals and do not come from ScheduleStrings.
            Html.Tab(Model.Period == ActiveTab.NotPassed, "Не прошедшие инструктаж", null,
                Url.Action("Index", "Schedule", new { period = ActiveTab.NotPassed, subdivisionId = Model.SubdivisionId }));
            Html.Tab(Model.Period == ActiveTab.CurrentMonth, "В текущем месяце", null,
                Url.Action("Index", "Schedule", new { period = ActiveTab.CurrentMonth, subdivisionId = Model.SubdivisionId }));
            Html.Tab(Model.Period == ActiveTab.EndOfQuarter, "До конца квартала", null,
                Url.Action("Index", "Schedule", new { period = ActiveTab.EndOfQuarter, subdivisionId = Model.SubdivisionId }));
            Html.Tab(Model.Period == ActiveTab.EndOfHalfYear, "До конца полугодия", null,
                Url.Action("Index", "Schedule", new { period = ActiveTab.EndOfHalfYear, subdivisionId = Model.SubdivisionId }));
            Html.Tab(Model.Period == ActiveTab.EndOfYear, "До конца года", null,
                Url.Action("Index", "Schedule", new { period = ActiveTab.EndOfYear, subdivisionId = Model.SubdivisionId }));
        }

        private void RenderSidebarFooter(HtmlTextWriter output, Control container)
        {
            output.Write("\n\t");
            // The exit button links to Splash/Index through the route named "Default" and carries
            // the sidebar-system-button class, which the CSS above resizes on narrow screens.
            Html.BriefingButton("Выход", Url.RouteUrl("Default", new { controller = "Splash", action = "Index" }), new { @class = "sidebar-system-button" });
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            // The column widths are fixed here and must stay in step with the four cells that each
            // briefing row writes below.
            output.Write("\n    <div class=\"table shedule-container\">\t\n\t    <div class=\"body\">\n\t\t    <table cellpadding=\"0\" cellspacing=\"0\" style=\"margin-bottom: 90px\" class=\"briefing-table-shedule\">\n\t\t\t    <thead class=\"briefing-table-head\">\n\t\t\t\t    <tr>\n\t\t\t\t\t    <th style=\"width:880px;\" class=\"briefing-name\"><a>");
            output.Write(ScheduleStrings.BriefingName);
            output.Write("</a></th>\n\t\t\t\t\t    <th style=\"width:242px;\" class=\"briefing-type\"><a>");
            output.Write(ScheduleStrings.BriefingType);
            output.Write("</a></th>\t\t\t\t\t\n\t\t\t\t\t    <th style=\"width:145px;\" class=\"last-passed\"><a>");
            output.Write(ScheduleStrings.LastPassed);
            output.Write("</a></th>\t\n\t\t\t\t\t    <th style=\"width:145px;\" class=\"next-briefing\"><a>");
            output.Write(ScheduleStrings.NextBriefing);
            output.Write("</a></th>\t\n\t\t\t\t    </tr>\n\t\t\t    </thead>\n\t\t\t    <tbody class=\"briefing-table-body\">\n\t\t\t\t    ");
            // Each worker produces one grouping row spanning all four columns, followed by one row
            // per briefing. An empty Data gives a table with only its header. A null Data or a
            // null Briefings list makes foreach throw NullReferenceException.
            foreach (WorkerViewModel worker in Model.Data)
            {
                output.Write("<tr class=\"grouping\">\n\t\t\t\t\t\t    <td colspan=\"4\">\n                                <h1>\n                                    <a href=\"");
                // The worker heading links to a new Auth session for this worker and subdivision,
                // with fromSchedule = true added to the route values.
                output.Write(Url.Action("NewSession", "Auth", new { subdivisionId = Model.SubdivisionId, workerId = worker.WorkerId, fromSchedule = true }));
                output.Write("\">");
                // The name and the professions are HTML-encoded, so markup characters in worker
                // data appear as text.
                output.Write(HttpUtility.HtmlEncode(worker.FullName));
                output.Write("</a>\n                                </h1>\n\t\t\t\t\t\t\t    <h2>");
                output.Write(HttpUtility.HtmlEncode(worker.Professions));
                output.Write("</h2>\n\t\t\t\t\t\t    </td>\t\t\t\t\t\n\t\t\t\t\t    </tr>\n\t\t\t\n\t\t\t\t\t    ");
                foreach (BriefingEntryViewModel briefing in worker.Briefings)
                {
                    output.Write("<tr>\n\t\t\t\t\t\t\t    <td>");
                    output.Write(HttpUtility.HtmlEncode(briefing.BriefingName));
                    output.Write("</td>\n\t\t\t\t\t\t\t    <td>");
                    output.Write(HttpUtility.HtmlEncode(briefing.BriefingType));
                    output.Write("</td>\t\t\t\t\t\t\t\n\t\t\t\t\t\t\t    <td>");
                    output.Write(briefing.LastPassed);
                    output.Write("</td>\n\t\t\t\t\t\t\t    <td>");
                    output.Write(briefing.NextBriefing);
                    output.Write("</td>\n\t\t\t\t\t\t    </tr>\n\t\t\t\t\t    ");
                }
            }
            // On load, the inline script applies the jQuery table plugin to the .table container
            // with grouping turned off. The media rule needs !important to override the inline
            // margin-bottom of 90px on the table, because an inline style otherwise beats any
            // stylesheet rule.
            output.Write("</tbody>\n\t\t    </table>\n\t    </div>\n    </div>\n    <script type=\"text/javascript\">$(function () { $('.table').table({ grouping: false }) });</script>\n\t<style type=\"text/css\">\n\t\t\t@media only screen and (max-width: 991px) {\n\t\t\t\t.briefing-table-shedule {\n\t\t\t\t\tmargin-bottom: 0px !important;\n\t\t\t\t}\n\t\t\t\t.table.shedule-container {\n\t\t\t\t\tmargin-bottom: 0px !important;\n\t\t\t\t}\n\t\t\t}\n\t</style>\t\n");
        }

        private void RenderContentFooter(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <div class=\"paging hidden-xs hidden-sm\">\n        <div class=\"briefing-table-pager\">\n            ");
            // The strike and pager markup is written inside a container with the hidden-xs and
            // hidden-sm classes.
            Html.RenderStrikeAndPager(false);
            output.Write("</div>\n    </div>\n");
        }
    }
}
