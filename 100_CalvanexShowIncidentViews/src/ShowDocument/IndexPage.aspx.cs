/*
 * Renders a document view inside the PdfLayout master page by filling its named content
 * placeholders with a stylesheet, a script block, a sidebar tab, a confirmation area and a
 * navigation panel. FrameworkInitialize registers each placeholder with either a fixed literal
 * template or a template whose container renders through one of the Render methods. Those methods
 * therefore read Model, Url and Html only when the page renders.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Briefing.UI;
using Calvanex.Core.Mvc;
using Calvanex.ShowIncident.ViewModels;

namespace Calvanex.ShowIncident.Views.ShowDocument
{
    public class IndexPage : CalvanexViewPage<ShowDocumentViewModel>
    {
        private const string ConfirmButtonText = "С документом ознакомлен";
        private const string SidebarButtonClass = "sidebar-system-button";
        private const string GoBackScript = "javascript: window.history.go(-1);";

        private const string CssContent =
            "\n    <style type=\"text/css\">\n        #navigationForm { vertical-align: top; }\n\n        #goToMainPageButton, #goToPrevPageButton {\n            display: inline-block;\n            margin: 20px 10px 20px 10px;\n            text-transform: uppercase;\n            width: 310px;\n        }\n\n        .tab{\n            height: auto !important;\n        }\n    </style>\n";

        /// <summary>
        /// Ties this class to the Index.aspx view path used by the page framework.
        /// </summary>
        public IndexPage()
        {
            AppRelativeVirtualPath = "~/Views/ShowDocument/Index.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            // Each AddContentTemplate key below has to match a ContentPlaceHolder ID in this
            // master page.
            MasterPageFile = "/Views/Shared/PdfLayout.master";
            InitializeCulture();

            AddContentTemplate("Briefing_Css", LiteralTemplate(CssContent));
            AddContentTemplate("Briefing_Js", RenderTemplate(RenderScripts));
            AddContentTemplate("Briefing_Sidebar", RenderTemplate(RenderSidebar));
            // The same confirm form is registered for the sidebar footer and the sidebar bottom,
            // so it renders in both places.
            AddContentTemplate("Briefing_SidebarFooter", RenderTemplate(RenderConfirmForm));
            AddContentTemplate("Briefing_SidebarBottom", RenderTemplate(RenderConfirmForm));
            AddContentTemplate("Briefing_Content", LiteralTemplate("\n"));
            AddContentTemplate("Briefing_Panel", RenderTemplate(RenderPanel));
        }

        private static ITemplate LiteralTemplate(string text)
        {
            // When instantiated in a container, the template adds a single LiteralControl holding
            // the fixed text.
            return new CompiledTemplateBuilder(container =>
                ((IParserAccessor)container).AddParsedSubObject(new LiteralControl(text)));
        }

        private static ITemplate RenderTemplate(RenderMethod render)
        {
            // No child controls are added here; the delegate takes over the container's rendering
            // and runs at render time.
            return new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(render));
        }

        private void RenderScripts(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <script src=\"");
            output.Write(Url.Content("~/Scripts/pdfjs-viewer/viewer.js"));
            output.Write("\" type=\"text/javascript\"></script>\n    <script type=\"text/javascript\">\n        function GetFileUrl() {\n            return '");
            // The emitted GetFileUrl function returns the GetFile action URL for Model.DocumentId,
            // so the page's scripts can fetch the document file.
            output.Write(Url.Action("GetFile", new { id = Model.DocumentId }));
            output.Write("';\n        }\n    </script>\n");
        }

        private void RenderSidebar(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Html.Tab(true, Model.DocumentName, string.Empty, "javascript: void(0);");
        }

        private void RenderConfirmForm(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // With two logins, the form posts documentId and sessionId to AuthUser.ConfirmDocument
            // and the participant list follows. With zero logins, the button only runs
            // history.go(-1) and nothing is posted.
            if (Model.Logins.Count > 0)
            {
                using (Html.BeginForm("ConfirmDocument", "AuthUser", new { area = string.Empty, documentId = Model.DocumentId, sessionId = Model.SessionId }, FormMethod.Post))
                {
                    Html.BriefingSubmit(ConfirmButtonText, new { @class = SidebarButtonClass });
                }
                Html.CollapsibleSessionParticipants(Model.Logins);
            }
            else
            {
                Html.BriefingButton(ConfirmButtonText, GoBackScript, new { @class = SidebarButtonClass });
            }
        }

        private void RenderPanel(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // This form posts to Splash Index to reach the main page, while the second button
            // leaves by stepping back in browser history.
            using (Html.BeginForm("Index", "Splash", FormMethod.Post, new { id = "navigationForm" }))
            {
                Html.BriefingSubmit("На главную", new { id = "goToMainPageButton" });
            }
            Html.BriefingButton("Закончить просмотр", GoBackScript, new { id = "goToPrevPageButton" });
        }
    }
}
