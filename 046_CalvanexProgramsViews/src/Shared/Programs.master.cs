/*
 * Nests the Programs layout inside the Admin master page. It fills the Admin master's head,
 * script, style, sidebar and content regions and exposes four placeholders of its own for the
 * pages built on it. The constructor registers those placeholder names, and FrameworkInitialize
 * then builds the control tree. In that tree each Admin region gets a template delegate that
 * creates the matching Programs placeholder and fills it with the content page's template. The
 * script and sidebar regions also install render delegates that call platform helpers for the
 * virtual-scroll extension and the admin navigation.
 */
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Calvanex.Programs.Views.Shared
{
    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;

    public class ProgramsMasterPage : CalvanexViewMasterPage
    {
        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected ContentPlaceHolder Calvanex_Programs_Head;
        
        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected ContentPlaceHolder Calvanex_Programs_Js;

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected ContentPlaceHolder Calvanex_Programs_Css;

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected ContentPlaceHolder Calvanex_Programs_Content;

        /// <summary>
        /// Registers the four placeholder names that content pages built on this master can fill.
        /// </summary>
        public ProgramsMasterPage()
        {
            var phs = this.ContentPlaceHolders;

            phs.Add("calvanex_programs_head");
            phs.Add("calvanex_programs_js");
            phs.Add("calvanex_programs_css");
            phs.Add("calvanex_programs_content");
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.BuildControlTree();
        }

        private void BuildControlTree()
        {
            // Set during tree building so that this master itself renders inside Admin.master.
            this.MasterPageFile = "~/Views/Shared/Admin.master";

            IParserAccessor parser = this;

            // Each key names a placeholder in Admin.master, and CompiledTemplateBuilder defers the
            // Build method until that template is instantiated. The LiteralControls between the
            // templates only add whitespace.
            this.AddContentTemplate("Calvanex_Admin_Head", new CompiledTemplateBuilder(this.BuildHeadContent));
            parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Js", new CompiledTemplateBuilder(this.BuildJsContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Css", new CompiledTemplateBuilder(this.BuildCssContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Sidebar", new CompiledTemplateBuilder(this.BuildSidebarContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Content", new CompiledTemplateBuilder(this.BuildMainContent));
            parser.AddParsedSubObject(new LiteralControl("\t\n\t"));
        }

        /// <summary>
        /// Creates a placeholder owned by this master. When the content page supplied a template
        /// under the same id, that template is instantiated into it; with no ContentTemplates or no
        /// matching entry, the placeholder stays empty.
        /// </summary>
        private ContentPlaceHolder CreatePlaceHolder(string id)
        {
            var placeHolder = new ContentPlaceHolder();
            placeHolder.TemplateControl = this;
            placeHolder.ID = id;

            if (this.ContentTemplates != null)
            {
                var template = (ITemplate)this.ContentTemplates[id];
                if (template != null)
                    template.InstantiateIn(placeHolder);
            }

            return placeHolder;
        }

        private void BuildHeadContent(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\n\t"));
            this.Calvanex_Programs_Head = this.CreatePlaceHolder("Calvanex_Programs_Head");
            parser.AddParsedSubObject(this.Calvanex_Programs_Head);
            parser.AddParsedSubObject(new LiteralControl("\t\n"));
        }

        private void BuildJsContent(Control container)
        {
            this.Calvanex_Programs_Js = this.CreatePlaceHolder("Calvanex_Programs_Js");
            IParserAccessor parser = container;
            parser.AddParsedSubObject(this.Calvanex_Programs_Js);
            // The render delegate replaces the container's normal child rendering, so the
            // placeholder added above is output only through RenderJsContent.
            container.SetRenderMethodDelegate(this.RenderJsContent);
        }

        private void RenderJsContent(HtmlTextWriter output, Control container)
        {
            // Writes whitespace, then asks the platform helper for the "/virtual-scroll"
            // extensions before the placeholder renders; the cast throws if Platform is not a
            // PlatformHelper.
            output.Write("\t\n\t");
            ((PlatformHelper)this.Platform).RenderExtensions("/virtual-scroll");
            // Controls[0] is the Calvanex_Programs_Js placeholder added in BuildJsContent, so it
            // must stay the container's first child.
            container.Controls[0].RenderControl(output);
            output.Write("\t\t\n");
        }

        private void BuildCssContent(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\n\t"));
            this.Calvanex_Programs_Css = this.CreatePlaceHolder("Calvanex_Programs_Css");
            parser.AddParsedSubObject(this.Calvanex_Programs_Css);
            parser.AddParsedSubObject(new LiteralControl("\t\t\n"));
        }

        private void BuildSidebarContent(Control container)
        {
            // The sidebar gets no placeholder, so content pages cannot fill it, and all of its
            // output comes from RenderSidebarContent.
            container.SetRenderMethodDelegate(this.RenderSidebarContent);
        }

        private void RenderSidebarContent(HtmlTextWriter output, Control container)
        {
            // Writes whitespace, then asks the platform helper for the sub-navigation at
            // "/admin/layout/navigation"; the cast throws if Platform is not a PlatformHelper.
            output.Write("\n\t");
            ((PlatformHelper)this.Platform).RenderSubNavigation("/admin/layout/navigation");
        }

        private void BuildMainContent(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\t\t\n\t"));
            // Follows the same shape as the head and style builders: whitespace, then the page's
            // placeholder, then whitespace.
            this.Calvanex_Programs_Content = this.CreatePlaceHolder("Calvanex_Programs_Content");
            parser.AddParsedSubObject(this.Calvanex_Programs_Content);
            parser.AddParsedSubObject(new LiteralControl("\t\t\n"));
        }
    }
}
