/*
 * Builds a master page nested inside Popup.master. It fills the parent's head, js, css and body
 * placeholders with its own six placeholders, which content pages can fill in turn.
 * FrameworkInitialize registers one compiled template per parent placeholder. Each Build method
 * then creates child placeholders through CreatePlaceHolder, which copies in a content page's
 * matching template. The js and body containers get render delegates that write fixed markup and
 * pick children by position, so the add order in the Build methods must match the indexes read
 * when rendering.
 */
using System.Web.Mvc.Html;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

namespace Calvanex.Prepare.Views.Shared {
    public class SimpleLayoutPrepareMasterPage : CalvanexViewMasterPage {
        protected ContentPlaceHolder Calvanex_Head;
        protected ContentPlaceHolder Calvanex_Js;
        protected ContentPlaceHolder Calvanex_Css;
        protected ContentPlaceHolder Calvanex_TopRight;
        protected ContentPlaceHolder Calvanex_Status;
        protected ContentPlaceHolder Calvanex_Content;

        public SimpleLayoutPrepareMasterPage() {
            AppRelativeVirtualPath = "~/Views/Shared/SimpleLayoutPrepare.master";
            // IDs of the placeholders content pages may fill, one for each Calvanex_* placeholder
            // created below.
            var placeHolders = ContentPlaceHolders;
            placeHolders.Add("calvanex_head");
            placeHolders.Add("calvanex_js");
            placeHolders.Add("calvanex_css");
            placeHolders.Add("calvanex_topright");
            placeHolders.Add("calvanex_status");
            placeHolders.Add("calvanex_content");
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Setting the master file here makes this page a nested master. The keys passed to
            // AddContentTemplate below are placeholder IDs of Popup.master, not of this page.
            MasterPageFile = "~/Views/Shared/Popup.master";
            AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(BuildHeadContent));
            AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Js", new CompiledTemplateBuilder(BuildJsContent));
            AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(BuildCssContent));
            AddParsedSubObject(new LiteralControl("\n\n"));
            // Calvanex_Body is only a parent placeholder. This page exposes its body through the
            // TopRight, Status and Content placeholders built in BuildBodyContent.
            AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(BuildBodyContent));
        }

        private ContentPlaceHolder CreatePlaceHolder(string id) {
            var placeHolder = new ContentPlaceHolder();
            placeHolder.TemplateControl = this;
            placeHolder.ID = id;
            // ContentTemplates is null when no content page supplied templates, and a missing key
            // means that placeholder was left unfilled. In either case an empty placeholder is
            // returned.
            if (ContentTemplates != null) {
                var template = (ITemplate)ContentTemplates[id];
                if (template != null) {
                    template.InstantiateIn(placeHolder);
                }
            }
            return placeHolder;
        }

        private void BuildHeadContent(Control container) {
            var parser = (IParserAccessor)container;
            parser.AddParsedSubObject(new LiteralControl("\n    "));
            Calvanex_Head = CreatePlaceHolder("Calvanex_Head");
            parser.AddParsedSubObject(Calvanex_Head);
            parser.AddParsedSubObject(new LiteralControl("\n"));
        }

        private void BuildJsContent(Control container) {
            Calvanex_Js = CreatePlaceHolder("Calvanex_Js");
            ((IParserAccessor)container).AddParsedSubObject(Calvanex_Js);
            // Once a render delegate is set, the container's children are output only where
            // RenderJsContent renders them explicitly.
            container.SetRenderMethodDelegate(RenderJsContent);
        }

        private void RenderJsContent(HtmlTextWriter writer, Control container) {
            writer.Write("\n    ");
            Platform.RenderExtensions("/virtual-scroll");
            Platform.RenderExtensions("/olimpoks-webcomponents");
            // Hides .more-info when #theme-title exists and its rounded scroll width does not
            // exceed its rounded inner width, that is, when the title text is not cut off.
            writer.Write("<script>\n        $(function () {\n            if ($('#theme-title')[0] && Math.round($('#theme-title')[0].scrollWidth) <= Math.round($('#theme-title').innerWidth())) {\n                $('.more-info').hide();\n            }\n        });\n    </script>\n    ");
            // Index 0 is the Calvanex_Js placeholder, the only child added in BuildJsContent.
            container.Controls[0].RenderControl(writer);
            writer.Write("\n");
        }

        private void BuildCssContent(Control container) {
            var parser = (IParserAccessor)container;
            parser.AddParsedSubObject(new LiteralControl("\n    "));
            Calvanex_Css = CreatePlaceHolder("Calvanex_Css");
            parser.AddParsedSubObject(Calvanex_Css);
            parser.AddParsedSubObject(new LiteralControl("\n"));
        }

        private void BuildBodyContent(Control container) {
            var parser = (IParserAccessor)container;
            // The add order fixes the child indexes RenderBodyContent reads: TopRight is 0, Status
            // is 1 and Content is 2.
            Calvanex_TopRight = CreatePlaceHolder("Calvanex_TopRight");
            parser.AddParsedSubObject(Calvanex_TopRight);
            Calvanex_Status = CreatePlaceHolder("Calvanex_Status");
            parser.AddParsedSubObject(Calvanex_Status);
            Calvanex_Content = CreatePlaceHolder("Calvanex_Content");
            parser.AddParsedSubObject(Calvanex_Content);
            container.SetRenderMethodDelegate(RenderBodyContent);
        }

        private void RenderBodyContent(HtmlTextWriter writer, Control container) {
            writer.Write("\n    <div id=\"head\">\n        ");
            Platform.RenderExtensions("/calvanex/layout/prepare-header");
            Html.RenderPartial("PrepareLogoutAlternative");
            // Top-right and status content go inside the #head block, after the header extensions
            // and the logout partial.
            container.Controls[0].RenderControl(writer);
            writer.Write("\n        ");
            container.Controls[1].RenderControl(writer);
            // The notify element is written on every page using this layout, ahead of the main
            // content.
            writer.Write("\n    </div>\n\n    <div id=\"main\" class=\"main-div\">\n        <calvanex-notify id=\"notify-calvanex-admin\" zIndex=\"9999\" top=\"20px\" width=\"100%\" margin=\"0 100px\"></calvanex-notify>\n        <div class=\"main-content-div px-8\">\n            ");
            container.Controls[2].RenderControl(writer);
            writer.Write("\n        </div>\n    </div>\n\n    <div id=\"foot\"></div>\n");
        }
    }
}
