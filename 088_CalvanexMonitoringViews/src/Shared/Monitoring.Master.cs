/*
 * A nested master page that places monitoring pages inside Admin.master by filling each admin
 * region with its own head, script, style and main content placeholders. During initialization it
 * names Admin.master as its parent and registers a compiled template for each admin region. When
 * the parent instantiates a region, the matching build method creates a placeholder, fills it from
 * the content page's template with the same ID and stores it in the protected field. The head and
 * sidebar regions also install render delegates that write output directly, and the sidebar offers
 * no placeholder at all.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Calvanex.UI.Helpers;

using Calvanex.Core.Mvc;
using MonitoringI18N = Calvanex.I18N.Calvanex.Monitoring;

namespace Calvanex.Monitoring.Views.Shared {
    /// <summary>
    /// Content pages target the four monitoring regions, while this page itself is a content page
    /// of the admin layout.
    /// </summary>
    public class MonitoringMasterPage : CalvanexViewMasterPage {
        /// <summary>
        /// Each field stays null until the parent master instantiates the corresponding admin
        /// region and the build method assigns it.
        /// </summary>
        protected ContentPlaceHolder Calvanex_Monitoring_Head;
        protected ContentPlaceHolder Calvanex_Monitoring_Js;
        protected ContentPlaceHolder Calvanex_Monitoring_Css;
        protected ContentPlaceHolder Calvanex_Monitoring_Content;

        /// <summary>
        /// BuildPlaceHolder overwrites these by reference from ContentTemplates, so a value set
        /// through the properties below can be replaced during the build.
        /// </summary>
        private ITemplate _headTemplate;
        private ITemplate _jsTemplate;
        private ITemplate _cssTemplate;
        private ITemplate _contentTemplate;

        public MonitoringMasterPage() {
            AppRelativeVirtualPath = "~/Views/Shared/Monitoring.master";
            // These names list the regions a content page of this master may fill.
            ContentPlaceHolders.Add("calvanex_monitoring_head");
            ContentPlaceHolders.Add("calvanex_monitoring_js");
            ContentPlaceHolders.Add("calvanex_monitoring_css");
            ContentPlaceHolders.Add("calvanex_monitoring_content");
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Monitoring_Head {
            get { return _headTemplate; }
            set { _headTemplate = value; }
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Monitoring_Js {
            get { return _jsTemplate; }
            set { _jsTemplate = value; }
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Monitoring_Css {
            get { return _cssTemplate; }
            set { _cssTemplate = value; }
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Monitoring_Content {
            get { return _contentTemplate; }
            set { _contentTemplate = value; }
        }

        /// <summary>
        /// Base initialization runs first, then the parent master and region templates are
        /// registered.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree() {
            // This makes the monitoring master itself a content page of the admin master.
            MasterPageFile = "~/Views/Shared/Admin.master";
            var parser = (IParserAccessor)this;

            // Each admin region ID is paired with a build method, and the literals between
            // registrations are only whitespace.
            AddContentTemplate("Calvanex_Admin_Head", new CompiledTemplateBuilder(BuildHeadContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Admin_Js", new CompiledTemplateBuilder(BuildJsContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Admin_Css", new CompiledTemplateBuilder(BuildCssContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Admin_Sidebar", new CompiledTemplateBuilder(BuildSidebarContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Admin_Content", new CompiledTemplateBuilder(BuildMainContent));
            parser.AddParsedSubObject(new LiteralControl("\n"));
        }

        /// <summary>
        /// When ContentTemplates exists, the template is replaced by the entry for the ID, and a
        /// non-generic dictionary yields null for a missing key. A missing region therefore
        /// produces an empty placeholder rather than an error.
        /// </summary>
        private ContentPlaceHolder BuildPlaceHolder(string id, ref ITemplate template) {
            var placeHolder = new ContentPlaceHolder();
            placeHolder.TemplateControl = this;
            placeHolder.ID = id;
            if (ContentTemplates != null) {
                template = (ITemplate)ContentTemplates[id];
            }
            if (template != null) {
                template.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        private void BuildHeadContent(Control container) {
            // The placeholder is the container's only child, which RenderHeadContent relies on
            // when it renders Controls[0].
            Calvanex_Monitoring_Head = BuildPlaceHolder("Calvanex_Monitoring_Head", ref _headTemplate);
            ((IParserAccessor)container).AddParsedSubObject(Calvanex_Monitoring_Head);
            // The delegate takes over rendering of the container, so the placeholder appears only
            // through the explicit call in RenderHeadContent.
            container.SetRenderMethodDelegate(RenderHeadContent);
        }

        private void RenderHeadContent(HtmlTextWriter output, Control container) {
            output.Write("\n    ");
            // The title is reassigned from the monitoring resource each time this region renders,
            // overriding any earlier assignment.
            Page.Title = MonitoringI18N.Name;
            container.Controls[0].RenderControl(output);
            output.Write("\n");
        }

        private void BuildJsContent(Control container) {
            var parser = (IParserAccessor)container;
            parser.AddParsedSubObject(new LiteralControl("\n    "));
            Calvanex_Monitoring_Js = BuildPlaceHolder("Calvanex_Monitoring_Js", ref _jsTemplate);
            parser.AddParsedSubObject(Calvanex_Monitoring_Js);
            parser.AddParsedSubObject(new LiteralControl("\n"));
        }

        private void BuildCssContent(Control container) {
            var parser = (IParserAccessor)container;
            parser.AddParsedSubObject(new LiteralControl("\n    "));
            Calvanex_Monitoring_Css = BuildPlaceHolder("Calvanex_Monitoring_Css", ref _cssTemplate);
            parser.AddParsedSubObject(Calvanex_Monitoring_Css);
            parser.AddParsedSubObject(new LiteralControl("\n"));
        }

        private void BuildSidebarContent(Control container) {
            // No placeholder is created here, so content pages cannot supply sidebar content; only
            // the delegate produces it.
            container.SetRenderMethodDelegate(RenderSidebarContent);
        }

        private void RenderSidebarContent(HtmlTextWriter output, Control container) {
            output.Write("\n    ");
            // The sidebar comes from the platform sub-navigation for this path rather than from a
            // content page.
            Platform.RenderSubNavigation("/admin/layout/navigation");
        }

        /// <summary>
        /// Same pattern as the script and style regions: whitespace, the placeholder, then
        /// whitespace.
        /// </summary>
        private void BuildMainContent(Control container) {
            var parser = (IParserAccessor)container;
            parser.AddParsedSubObject(new LiteralControl("\n    "));
            Calvanex_Monitoring_Content = BuildPlaceHolder("Calvanex_Monitoring_Content", ref _contentTemplate);
            parser.AddParsedSubObject(Calvanex_Monitoring_Content);
            parser.AddParsedSubObject(new LiteralControl("\n"));
        }
    }
}
