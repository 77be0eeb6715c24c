/*
 * Renders a page that shows the model's WorkerId with a link to DeactivateMode, filling the same
 * master page placeholders as the number entry page. Only Briefing_Content uses a render method,
 * so it is the only part that reads Model. Every other placeholder is a fixed literal, and no
 * Briefing_Css content is supplied.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calvanex.Core.Mvc;
using Calvanex.PreshiftBriefing.ViewModels;

namespace Calvanex.PreshiftBriefing.Views.PreshiftBriefing
{
    public partial class ShowPreshiftBriefingPage : CalvanexViewPage<ShowPreshiftBriefingViewModel>
    {
        /// <summary>
        /// The IDs registered in BuildControlTree must match this master page's placeholders.
        /// </summary>
        private const string MasterPagePath = "/Views/Shared/BriefingTouchWithSidebar.master";

        public ShowPreshiftBriefingPage()
        {
            AppRelativeVirtualPath = "~/Views/PreshiftBriefing/ShowPreshiftBriefing.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The master page must be set here, before PreInit ends.
            BuildControlTree();
        }

        public override int GetTypeHashCode()
        {
            return 764783815;
        }

        private void BuildControlTree()
        {
            MasterPageFile = MasterPagePath;
            InitializeCulture();
            IParserAccessor parser = this;
            parser.AddParsedSubObject(new LiteralControl(" "));
            AddContentTemplate("Briefing_Js", LiteralTemplate("\n    \n"));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_Sidebar", LiteralTemplate("\n    <h1>Briefing_Sidebar</h1>\n"));
            parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
            AddContentTemplate("Briefing_SidebarFooter", LiteralTemplate("\n    <h1>Briefing_SidebarFooter</h1>\n"));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            // A render delegate is used here so that Model and Url are read at render time, not
            // while the tree is built.
            AddContentTemplate("Briefing_Content", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderContent)));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_ContentFooter", LiteralTemplate("\n    <h1>Briefing_ContentFooter</h1>\n"));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_BottomPanel", LiteralTemplate("\n    <h1>Briefing_BottomPanel</h1>\n"));
        }

        private static ITemplate LiteralTemplate(string text)
        {
            return new CompiledTemplateBuilder(container => ((IParserAccessor)container).AddParsedSubObject(new LiteralControl(text)));
        }

        /// <summary>
        /// Output is written straight to the response writer, so the tags and text appear exactly
        /// as given.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <h1>Briefing_Content HERE IS GONNA BE A PRESHIFT BRIEFING PAGE</h1>\n    <h1>worker id: ");
            output.Write(Model.WorkerId);
            output.Write("</h1>\n    <a href=\"");
            // Unlike the form on the number entry page, this GET link passes no sessionId route
            // value.
            output.Write(Url.Action("DeactivateMode", new { controller = "PreshiftBriefing", area = "PreshiftBriefing" }));
            output.Write("\" title=\"Выйти\">\n        <h1>Выход</h1>\n    </a>\n");
        }
    }
}
