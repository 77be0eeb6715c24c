/*
 * Renders the PDF view page for one instruction by filling named placeholders of the PdfLayout
 * master when the page's control tree is built. Placeholders that need no model data get fixed
 * text: the page CSS and an empty content area. The others get render delegates that write HTML
 * from the ShowInstructionViewModel at render time. These delegates produce the pdf.js viewer
 * script plus two functions giving the file URL and header, the sidebar with the instruction tab
 * and heading list, a confirm form, and a navigation panel. Which buttons the confirm form shows
 * depends on Model.Return and Model.Logins.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Briefing.UI;
using Calvanex.ShowInstruction.ViewModels;
using Calvanex.Core.Mvc;

namespace Calvanex.ShowInstruction.Views.Shared.ShowInstruction
{
    public class PdfViewPage : CalvanexViewPage<ShowInstructionViewModel>
    {
        /// <summary>
        /// Label shared by both the submitting and the go-back variants of the confirm button, so
        /// they read the same.
        /// </summary>
        private const string ConfirmButtonText = "С инструкцией ознакомлен";
        private const string SidebarButtonClass = "sidebar-system-button";
        /// <summary>
        /// Steps back in browser history; every non-submitting button on the page uses it instead
        /// of a server route.
        /// </summary>
        private const string GoBackScript = "javascript: window.history.go(-1);";

        /// <summary>
        /// The media query changes the columns box and content table on screens up to 812px wide;
        /// the inner @-moz-document rule applies only in Firefox.
        /// </summary>
        private const string CssContent =
            "\n    <style type=\"text/css\">\n        #actionFrom, #navigationForm { vertical-align: top; }\n\n        #goToMainPageButton, #goToPrevPageButton {\n            display: inline-block;\n            margin: 10px 10px 0 10px;\n            text-transform: uppercase;\n            width: 310px;\n        }\n\n        .tab {\n            height: auto !important;\n        }\n\n        @media only screen and (max-width: 812px) {\n            #columns-box {\n                height: 100%!important;\n            }\n\n            @-moz-document url-prefix() {\n                #content-table {\n                    display: contents;\n                }\n            }\n        }\n    </style>\n";

        public PdfViewPage()
        {
            // Records the page's app-relative path, which ASP.NET uses when resolving relative
            // paths for this page.
            AppRelativeVirtualPath = "~/Views/Shared/ShowInstruction/PdfView.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            // MasterPageFile is accepted only up to PreInit, and FrameworkInitialize runs before
            // that.
            MasterPageFile = "/Views/Shared/PdfLayout.master";
            InitializeCulture();

            // Each name must match a ContentPlaceHolder ID in the master page.
            AddContentTemplate("Briefing_Css", LiteralTemplate(CssContent));
            AddContentTemplate("Briefing_Js", RenderTemplate(RenderScripts));
            AddContentTemplate("Briefing_Sidebar", RenderTemplate(RenderSidebar));
            AddContentTemplate("Briefing_SidebarFooter", RenderTemplate(RenderConfirmForm));
            // The same renderer fills both the footer and bottom sidebar placeholders, so the form
            // is written once for each placeholder the master renders.
            AddContentTemplate("Briefing_SidebarBottom", RenderTemplate(RenderConfirmForm));
            // Gets only a newline, so no server-side markup is written there.
            AddContentTemplate("Briefing_Content", LiteralTemplate("\n"));
            AddContentTemplate("Briefing_Panel", RenderTemplate(RenderPanel));
        }

        /// <summary>
        /// Builds a template that, when instantiated, adds the fixed text as a LiteralControl to
        /// its container.
        /// </summary>
        private static ITemplate LiteralTemplate(string text)
        {
            return new CompiledTemplateBuilder(container =>
                ((IParserAccessor)container).AddParsedSubObject(new LiteralControl(text)));
        }

        /// <summary>
        /// Installs render as the container's render delegate, so the method writes straight to the
        /// output when the container renders and can read Model then.
        /// </summary>
        private static ITemplate RenderTemplate(RenderMethod render)
        {
            return new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(render));
        }

        private void RenderScripts(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <script src=\"");
            output.Write(Url.Content("~/Scripts/pdfjs-viewer/viewer.js"));
            output.Write("\" type=\"text/javascript\"></script>\n    <script type=\"text/javascript\">\n        function GetFileUrl() {\n            return encodeURI('");
            // Embedded inside single quotes as produced; the client function applies encodeURI to
            // it.
            output.Write(Url.Action("GetFile", new { instructionId = Model.InstructionId }));
            output.Write("');\n        }\n        function GetPdfHeader() {\n            return '");
            // Escaped with JavaScriptStringEncode so quotes and backslashes in the header stay
            // inside the single-quoted literal.
            output.Write(HttpUtility.JavaScriptStringEncode(Model.PdfHeader));
            output.Write("';\n        }\n    </script>\n");
        }

        private void RenderSidebar(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <div id=\"heading\">\n        ");
            // The link is "javascript: void(0);", so clicking the tab does not navigate.
            Html.Tab(true, Model.InstructionName, string.Empty, "javascript: void(0);");
            Html.RenderAction("ShowHeadingList", new { instructionId = Model.InstructionId });
            output.Write("</div>\n");
        }

        private void RenderConfirmForm(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // Posts to AuthUser.ConfirmInstruction, sending an empty returnUrl, the instruction id
            // and the session id as route values.
            using (Html.BeginForm("ConfirmInstruction", "AuthUser",
                new { returnUrl = string.Empty, instructionId = Model.InstructionId, sessionId = Model.SessionId },
                FormMethod.Post))
            {
                // An empty Return means confirm mode. With at least one login, the button submits
                // the form and the participant list follows it. With zero logins, the same label
                // only steps back in history and nothing is posted. A non-empty Return shows just
                // a "back" button.
                if (string.IsNullOrEmpty(Model.Return))
                {
                    if (Model.Logins.Count > 0)
                    {
                        Html.BriefingSubmit(ConfirmButtonText, new { @class = SidebarButtonClass });
                        Html.CollapsibleSessionParticipants(Model.Logins);
                    }
                    else
                    {
                        Html.BriefingButton(ConfirmButtonText, GoBackScript, new { @class = SidebarButtonClass });
                    }
                }
                else
                {
                    Html.BriefingButton("Назад", GoBackScript, new { @class = SidebarButtonClass });
                }
            }
        }

        private void RenderPanel(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <div class=\"container-fluid\"></div>\n    ");
            // Separate form that POSTs to Splash.Index; its button id matches the styles in
            // CssContent.
            using (Html.BeginForm("Index", "Splash", FormMethod.Post, new { id = "navigationForm" }))
            {
                Html.BriefingSubmit("На главную", new { id = "goToMainPageButton" });
            }
            // Sits outside any form, so it only steps back in history.
            Html.BriefingButton("Закончить просмотр", GoBackScript, new { id = "goToPrevPageButton" });
        }
    }
}
