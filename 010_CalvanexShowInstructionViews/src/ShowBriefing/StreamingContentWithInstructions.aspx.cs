/*
 * Renders a page that pairs a streaming-content frame with numbered tables of related briefings
 * and instructions, with a sidebar that holds a heading list, an exam form and participants. The
 * constructor and FrameworkInitialize set the view path and master page, then bind each named
 * placeholder of that master to a render method or to a static script. The render methods run
 * later, during page rendering, and read the ShowBriefingViewModel to build the markup and the
 * inline scripts. Nested routes carry SessionId and BriefingType.
 */
namespace Calvanex.ShowInstruction.Views.ShowBriefing
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.ShowInstruction.ViewModels;
    using Calvanex.UI.Helpers;
    using Calvanex.Briefing.UI;

    /// <summary>
    /// Страница просмотра инструкции, плюс представление содержимого.
    /// </summary>
    public class StreamingContentWithInstructionsPage : CalvanexViewPage<ShowBriefingViewModel>
    {
        /// <summary>
        /// Initializes the sidebar on #heading and resets width, height and display on images
        /// inside #columns-box, unless that box has the zoom-image class, then marks them
        /// img-responsive.
        /// </summary>
        private const string SidebarPagerEnablingScript =
            "\n    <script type=\"text/javascript\">\n        $(function () { $('#heading').sidebar(); });\n\n        $(\"#columns-box:not(.zoom-image)\")\n            .find(\"img\")\n            // CSS default values:\n            .css(\"width\", \"auto\")\n            .css(\"height\", \"auto\")\n            .css(\"display\", \"inline\")\n            // add responsive\n            .addClass(\"img-responsive\");\n    </script>\n";

        public StreamingContentWithInstructionsPage()
        {
            // Identifies the page by its view path, against which relative virtual paths are
            // resolved.
            AppRelativeVirtualPath = "~/Views/ShowBriefing/StreamingContentWithInstructions.aspx";
        }

        protected override void FrameworkInitialize()
        {
            // The base initialization runs first. Each placeholder ID below must match a
            // ContentPlaceHolder in StreamingContentScreen.master, or ASP.NET fails to find it.
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/StreamingContentScreen.master";
            InitializeCulture();

            AddRenderedContent("Briefing_Css", RenderCss);
            AddRenderedContent("Briefing_Js", RenderJs);
            AddRenderedContent("Briefing_Sidebar", RenderSidebar);
            AddRenderedContent("Briefing_SidebarFooter", RenderSidebarFooter);
            // This block never changes, so it is added as a literal control rather than a render
            // delegate.
            AddContentTemplate("Briefing_SidebarPagerEnablingJs", new CompiledTemplateBuilder(
                container => container.Controls.Add(new LiteralControl(SidebarPagerEnablingScript))));
            AddRenderedContent("Briefing_Spinner", RenderSpinner);
            AddRenderedContent("Briefing_Content", RenderContent);
        }

        /// <summary>
        /// Wraps a render method in a template whose container writes through that method at render
        /// time, not through child controls, so Model is read only when the page renders.
        /// </summary>
        private void AddRenderedContent(string placeHolderId, RenderMethod render)
        {
            AddContentTemplate(placeHolderId, new CompiledTemplateBuilder(
                container => container.SetRenderMethodDelegate(render)));
        }

        private void RenderCss(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Platform.RenderExtensions("/instruction/layout/css");
            output.Write("<style>\n        .content-wrapper {\n            height:100%;\n            width:100%;\n        }\n\n        #instraction-set-warapper {\n            display: table;\n        }\n\n        .table td h2 {\n            text-align: left;\n        }\n    </style>\n");
        }

        private void RenderJs(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/show-instruction/js");
            // Sets up the page lister, with the font-size storage key and the current session id.
            output.Write("<script type=\"text/javascript\">\n        window.PageLister.init({\n            fontSizeStorageKey: 'bFontSize',\n            sessionId: ");
            output.Write(Model.SessionId);
            output.Write("\n        });\n\n        $(function () {\n            ");
            // For a customizable flow the back link steps back in browser history; otherwise it
            // points to the Briefings action of the Cabinet controller in the Briefing area for
            // the same session.
            if (Model.IsPartOfCustomizable)
            {
                output.Write("\n                $('#back-to-briefings-list-link')\n                    .attr(\"href\", \"#\")\n                    .attr(\"onclick\", \"window.history.go(-1); return false;\");\n            ");
            }
            else
            {
                output.Write("\n                $('#back-to-briefings-list-link')\n                    .attr(\"href\", '");
                output.Write(Url.Action("Briefings", "Cabinet", new { area = "Briefing", sessionId = Model.SessionId }));
                output.Write("');\n            ");
            }
            // Starts the table plugin on .table with grouping turned off.
            output.Write("\n\n            $('.table').table({ grouping: false });\n        });\n    </script>\n");
        }

        private void RenderSidebar(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <div id=\"heading\">\n        ");
            // The heading list is written as-is, not HTML-encoded, so the model must supply ready
            // markup.
            output.Write(Model.StreamingHeadingListHtml);
            output.Write("\n    </div>\n");
        }

        private void RenderSidebarFooter(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // Picks the exam action. For example, with two logins, a FirstLoginId and the web
            // camera enabled, the form posts to Prepare. With one login, or no FirstLoginId, it
            // posts to Begin.
            var actionName = Model.Logins.Count > 1 && Model.FirstLoginId.HasValue && Model.IsWebCameraEnable
                ? "Prepare"
                : "Begin";

            // Disposing the form writes its closing tag, so the hidden fields and the submit
            // button written inside the using block end up inside the form.
            using (Html.BeginForm(actionName, "Exam",
                new
                {
                    area = string.Empty,
                    sessionId = Model.SessionId,
                    briefingId = Model.BriefingId,
                    loginId = Model.FirstLoginId,
                    briefingType = Model.BriefingType
                },
                FormMethod.Post))
            {
                // A new Guid is made on each render, so every page load posts a distinct
                // TestUniqueId.
                output.Write(Html.Hidden("TestUniqueId", Guid.NewGuid()));
                output.Write("\n        ");
                // Posts the model's IsUnscheduled value back with the form.
                output.Write(Html.HiddenFor(m => m.IsUnscheduled));
                output.Write("\n        ");
                Html.BriefingSubmit("Перейти к вопросам", new { @class = "sidebar-system-button" });
            }

            // The participants block is rendered only when there is at least one login.
            if (Model.Logins.Count > 0)
            {
                Html.CollapsibleSessionParticipants(Model.Logins);
            }
        }

        private void RenderSpinner(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Html.RenderPartial("Spinner");
            // The spinner partial is rendered first, so the acquire call below can use it.
            output.Write("<script>\n        spinner.acquire();\n    </script>\n");
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <div id=\"streaming-content-warapper\" class=\"content-wrapper\">\n        ");
            Html.RenderPartial("BriefingModalWindow");
            output.Write("<div id=\"columns-box\" style=\"height: 100%;\">\n            <div id=\"columns\" \r\n                 data-material-id=\"");
            output.Write(Model.BriefingId);
            output.Write("\" \r\n                 data-has-streaming-content=\"");
            output.Write(Model.HasStreamingContent);
            output.Write("\" \r\n                 data-has-streaming-heading-list=\"");
            output.Write(Model.HasStreamingHeadingListHtml);
            output.Write("\"\r\n                 style=\"padding: 0;\">\n                <p style=\"height: 100%; margin: 0\">\n                    <iframe id=\"streaming-content\" \r\n                            width=\"100%\" \r\n                            height=\"100%\"\r\n                            frameBorder=\"0\"\r\n                            allowfullscreen=\"true\"\r\n                            ");
            // With a heading list the iframe starts with no src. Without one it loads the briefing
            // directly, e.g. BriefingId 42 gives src="/ShowBriefing/StreamingContent/42/".
            output.Write(Model.HasStreamingHeadingListHtml
                ? string.Empty
                : "src=\"/ShowBriefing/StreamingContent/" + Model.BriefingId + "/\"");
            output.Write(" >\n                    </iframe>\n                </p>\n            </div>\n        </div>\n    </div>\n    <div id=\"instraction-set-warapper\" class=\"content-wrapper\">\n        <div class=\"content-row\">\n            <div id=\"columns-header\">\n\t\t        <h3>");
            // The briefing name is HTML-encoded before it goes into the header.
            output.Write(HttpUtility.HtmlEncode(Model.BriefingName));
            output.Write("</h3>\n\t        </div>\n\t        <div class=\"table\" style=\"overflow: hidden;\">\n\t\t        <div class=\"body\">\n                    ");

            // A null or empty BriefingsSet skips the briefings table entirely.
            if (Model.BriefingsSet != null && Model.BriefingsSet.Count > 0)
            {
                output.Write("<table cellpadding=\"0\" cellspacing=\"0\">\n\t                    <thead class=\"briefing-table-head\">\n\t\t                    <tr>\n\t\t\t                    <th colspan=\"2\"><a>Инструктажи</a></th>\n\t\t                    </tr>\n\t                    </thead>\n\t                    <tbody class=\"briefing-table-body\">\n\t\t                    ");
                // Numbers follow name order, e.g. briefings named "B" and "A" show as 1 A and 2 B.
                var briefingNumber = 1;
                foreach (var briefing in Model.BriefingsSet.OrderBy(b => b.Name))
                {
                    output.Write("<tr>\n\t\t\t\t                    <td>\n\t\t\t\t\t                    <h2>");
                    output.Write(briefingNumber++);
                    output.Write("</h2>\n\t\t\t\t                    </td>\n\t\t\t\t                    <td>\n\t\t\t\t\t                    <h2>");
                    // ActionLink returns an IHtmlString, and HtmlEncode(object) returns such
                    // values unencoded, so the link markup is written intact.
                    output.Write(HttpUtility.HtmlEncode((object)Html.ActionLink(briefing.Name, "Index", "ShowBriefing",
                        new
                        {
                            id = briefing.Id,
                            isUnscheduled = Model.IsUnscheduled,
                            sessionId = Model.SessionId,
                            briefingType = Model.BriefingType,
                            isCustomizable = Model.IsCustomizable
                        },
                        null)));
                    output.Write("</h2>\n\t\t\t\t                    </td>\n\t\t\t                    </tr>\n\t\t                    ");
                }
                output.Write("</tbody>\n                    </table>\n                    <br>\n                    ");
            }

            // Unlike BriefingsSet, InstructionSet and its Instructions are read without a null
            // check, so the model must always supply them.
            if (Model.InstructionSet.Instructions.Count > 0)
            {
                output.Write("<table cellpadding=\"0\" cellspacing=\"0\">\n\t\t\t\t        <thead class=\"briefing-table-head\">\n\t\t\t\t\t        <tr>\n\t\t\t\t\t\t        <th colspan=\"2\"><a>Инструкции</a></th>\n\t\t\t\t\t        </tr>\n\t\t\t\t        </thead>\n\t\t\t\t        <tbody class=\"briefing-table-body\">\n\t\t\t\t\t        ");
                var instructionNumber = 1;
                // Instructions are numbered from 1 in name order, as the briefings are.
                foreach (var instruction in Model.InstructionSet.Instructions.OrderBy(i => i.Name))
                {
                    output.Write("<tr>\n\t\t\t\t\t\t\t        <td>\n\t\t\t\t\t\t\t\t        <h2>");
                    output.Write(instructionNumber++);
                    output.Write("</h2>\n\t\t\t\t\t\t\t        </td>\n\t\t\t\t\t\t\t        <td>\n\t\t\t\t\t\t\t\t        <h2>");
                    // Each link carries the instruction set id, so the target page knows which set
                    // the instruction belongs to.
                    output.Write(HttpUtility.HtmlEncode((object)Html.ActionLink(instruction.Name, "Index", "ShowInstruction",
                        new
                        {
                            id = instruction.Id,
                            sessionId = Model.SessionId,
                            instructionSetId = Model.InstructionSet.Id
                        },
                        null)));
                    output.Write("</h2>\n\t\t\t\t\t\t\t        </td>\n\t\t\t\t\t\t        </tr>\n\t\t\t\t\t          ");
                }
                output.Write("</tbody>\n\t\t\t        </table>\n                    ");
            }

            output.Write("</div>\n            </div>\n\t    </div>\n        <div class=\"content-footer\">\n            <div class=\"paging  hidden-xs hidden-sm\">\n                <div class=\"briefing-table-pager\">\n                    ");
            // Writes the pager into the content footer, which is hidden on extra-small and small
            // screens.
            Html.RenderStrikeAndPager(false);
            output.Write("</div>\n            </div>\n        </div>\n    </div>\n");
        }
    }
}
