/*
 * Lays out a streaming-content screen as a master page nested inside BriefingTouch.master. It
 * fills that parent's Briefing_Head, Briefing_Css, Briefing_Js and Briefing_Body regions and
 * exposes its own placeholders for child pages. FrameworkInitialize runs __BuildControlTree, which
 * only registers four templates with the parent. The parent later instantiates each one, and that
 * call builds this page's ContentPlaceHolder controls, each filled from the child page's
 * ContentTemplates entry with the same ID. The Briefing_Body template creates six placeholders in
 * a fixed order and installs a render delegate that writes the surrounding HTML and renders those
 * children by position, so the add order and the indexes must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calvanex.Core.Mvc;

namespace Calvanex.Views.Shared
{
    /// <summary>
    /// The ContentPlaceHolder fields are assigned only inside their build methods, so each stays
    /// null until the parent master instantiates the template that contains it. Each ITemplate
    /// field holds the child page's content for the placeholder of the same name.
    /// </summary>
    public class StreamingContentScreenMasterPage : CalvanexViewMasterPage
    {
        /// <summary>
        /// These three fields are static, so they are shared by every instance of this page class
        /// rather than held per request.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Handed to SetStringResourcePointer in FrameworkInitialize; no code in this class assigns
        /// it.
        /// </summary>
        private static object __stringResource;
        private static int __autoHandlers;
        /// <summary>
        /// Briefing_Head, Briefing_Css and Briefing_Js reuse the names of the parent regions they
        /// sit in, so a child page that names one of these IDs targets this page's placeholder,
        /// nested inside the parent's region of the same name.
        /// </summary>
        protected ContentPlaceHolder Briefing_Head;
        private ITemplate __Template_Briefing_Head;
        protected ContentPlaceHolder Briefing_Css;
        private ITemplate __Template_Briefing_Css;
        protected ContentPlaceHolder Briefing_Js;
        private ITemplate __Template_Briefing_Js;
        /// <summary>
        /// Spinner through SidebarPagerEnablingJs live inside the Briefing_Body template, and they
        /// are declared in the order in which the render delegate indexes them, 0 to 5.
        /// </summary>
        protected ContentPlaceHolder Briefing_Spinner;
        private ITemplate __Template_Briefing_Spinner;
        protected ContentPlaceHolder Briefing_Sidebar;
        private ITemplate __Template_Briefing_Sidebar;
        protected ContentPlaceHolder Briefing_SidebarFooter;
        private ITemplate __Template_Briefing_SidebarFooter;
        protected ContentPlaceHolder Briefing_Content;
        private ITemplate __Template_Briefing_Content;
        protected ContentPlaceHolder Briefing_SidebarBottom;
        private ITemplate __Template_Briefing_SidebarBottom;
        protected ContentPlaceHolder Briefing_SidebarPagerEnablingJs;
        private ITemplate __Template_Briefing_SidebarPagerEnablingJs;

        /// <summary>
        /// Registers every placeholder ID in ContentPlaceHolders, the list ASP.NET checks a child
        /// page's Content controls against; a Content control naming an ID missing from it fails
        /// when this master is applied.
        /// </summary>
        public StreamingContentScreenMasterPage()
        {
            // Relative paths used by this control resolve against this path's directory.
            AppRelativeVirtualPath = "~/Views/Shared/StreamingContentScreen.master";
            if (!__initialized)
            {
                __initialized = true;
            }
            // IDs go in lower case, the form ASP.NET compares Content IDs in, although the
            // controls and ContentTemplates keys use mixed case such as "Briefing_Head". A new
            // placeholder needs an entry here as well as a build method.
            System.Collections.IList __parser = ContentPlaceHolders;
            __parser.Add("briefing_head");
            __parser.Add("briefing_css");
            __parser.Add("briefing_js");
            __parser.Add("briefing_spinner");
            __parser.Add("briefing_sidebar");
            __parser.Add("briefing_sidebarfooter");
            __parser.Add("briefing_content");
            __parser.Add("briefing_sidebarbottom");
            __parser.Add("briefing_sidebarpagerenablingjs");
        }
        
        /// <summary>
        /// Reads and writes the static field, so a value set through one instance is seen by all.
        /// The Obsolete mark makes any caller get a compiler warning.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification="Required for ASP.NET")]
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Returns the HttpApplication serving the current request, read through Context, so it can
        /// only be used while a request is in progress.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// TemplateInstance.Single declares that this template is instantiated once, so controls
        /// inside it can be reached as members of the page. A value set through this property is
        /// overwritten when the matching build method runs and ContentTemplates is not null, even
        /// with null if the child page supplies no entry.
        /// </summary>
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Head
        {
            get
            {
                return __Template_Briefing_Head;
            }
            set
            {
                __Template_Briefing_Head = value;
            }
        }
        
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Css
        {
            get
            {
                return __Template_Briefing_Css;
            }
            set
            {
                __Template_Briefing_Css = value;
            }
        }
        
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Js
        {
            get
            {
                return __Template_Briefing_Js;
            }
            set
            {
                __Template_Briefing_Js = value;
            }
        }
        
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Spinner
        {
            get
            {
                return __Template_Briefing_Spinner;
            }
            set
            {
                __Template_Briefing_Spinner = value;
            }
        }
        
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Sidebar
        {
            get
            {
                return __Template_Briefing_Sidebar;
            }
            set
            {
                __Template_Briefing_Sidebar = value;
            }
        }
        
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarFooter
        {
            get
            {
                return __Template_Briefing_SidebarFooter;
            }
            set
            {
                __Template_Briefing_SidebarFooter = value;
            }
        }
        
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Content
        {
            get
            {
                return __Template_Briefing_Content;
            }
            set
            {
                __Template_Briefing_Content = value;
            }
        }
        
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarBottom
        {
            get
            {
                return __Template_Briefing_SidebarBottom;
            }
            set
            {
                __Template_Briefing_SidebarBottom = value;
            }
        }
        
        /// <summary>
        /// Unlike the other templates, leaving this one null does not give an empty placeholder:
        /// the build method then adds a default script instead.
        /// </summary>
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarPagerEnablingJs
        {
            get
            {
                return __Template_Briefing_SidebarPagerEnablingJs;
            }
            set
            {
                __Template_Briefing_SidebarPagerEnablingJs = value;
            }
        }
        
        /// <summary>
        /// Exposes the current user's profile from Context, typed as DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Makes this page a child of BriefingTouch.master and registers one template per parent
        /// region it fills. No placeholder is created here, because each template's build method
        /// runs only when the parent instantiates that template. The LiteralControls hold only the
        /// whitespace between the Content blocks.
        /// </summary>
        private void __BuildControlTree(StreamingContentScreenMasterPage __ctrl)
        {
            // The four AddContentTemplate keys below must each name a placeholder that exists in
            // this parent master.
            __ctrl.MasterPageFile = "~/Views/Shared/BriefingTouch.master";
            this.AddContentTemplate("Briefing_Head", new System.Web.UI.CompiledTemplateBuilder(new BuildTemplateMethod(this.__BuildControl__bctrl_74)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(new BuildTemplateMethod(this.__BuildControl__bctrl_75)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Js", new System.Web.UI.CompiledTemplateBuilder(new BuildTemplateMethod(this.__BuildControl__bctrl_76)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // Briefing_Body is the only region whose template installs a render delegate. The
            // head, CSS and JS templates just wrap one placeholder in fixed text.
            this.AddContentTemplate("Briefing_Body", new System.Web.UI.CompiledTemplateBuilder(new BuildTemplateMethod(this.__BuildControl__bctrl_77)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t"));
        }
        
        /// <summary>
        /// Runs when the parent instantiates the Briefing_Head template into its own placeholder,
        /// so a child page's head content ends up inside the parent's head region. The placeholder
        /// must be built before the next add, because building it assigns the Briefing_Head field
        /// that the add reads.
        /// </summary>
        private void __BuildControl__bctrl_74(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Briefing_Head();
            __parser.AddParsedSubObject(this.Briefing_Head);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Creates the placeholder, stores it in the Briefing_Head field, fills it from the child
        /// page's template if there is one, and returns the same control it stored.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Head()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Head = @__ctrl;
            @__ctrl.TemplateControl = this;
            // This ID must equal the ContentTemplates key used below, and it is the ID a child
            // page's Content control names.
            @__ctrl.ID = "Briefing_Head";
            // ContentTemplates is null when no content page has supplied templates to this master;
            // the template field then keeps its previous value, which may have been set through
            // Template_Briefing_Head.
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Head = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Head"]));
            }
            // With no template the placeholder stays empty, but it is still added to the tree,
            // where it renders nothing.
            if ((this.__Template_Briefing_Head != null)) {
                this.__Template_Briefing_Head.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// The inline style block is written before the Briefing_Css placeholder. A child page's
        /// CSS therefore comes later in the document and, at equal specificity, can override the
        /// rule that hides #mobile-sidebar.
        /// </summary>
        private void __BuildControl__bctrl_75(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style> \n        #mobile-sidebar {\n            display: none;\n        }\n    </style>\n    "));
            this.__BuildControl_Briefing_Css();
            __parser.AddParsedSubObject(this.Briefing_Css);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// If ContentTemplates exists but has no Briefing_Css entry, the non-generic dictionary
        /// lookup yields null, so a template set earlier through the property is dropped and the
        /// placeholder stays empty.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Css()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Css = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Css";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Css = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Css"]));
            }
            if ((this.__Template_Briefing_Css != null)) {
                this.__Template_Briefing_Css.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Wraps the child page's Briefing_Js content in whitespace only; unlike the CSS region, it
        /// adds no fixed markup of its own.
        /// </summary>
        private void __BuildControl__bctrl_76(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Briefing_Js();
            __parser.AddParsedSubObject(this.Briefing_Js);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Js()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Js = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Js";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Js = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Js"]));
            }
            if ((this.__Template_Briefing_Js != null)) {
                this.__Template_Briefing_Js.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Render delegate for the Briefing_Body container. It writes fixed HTML and renders the
        /// container's children by index, not in sequence, so each index means the control added at
        /// that position in __BuildControl__bctrl_77: 0 Spinner, 1 Sidebar, 2 SidebarFooter, 3
        /// Content, 4 SidebarBottom, 5 SidebarPagerEnablingJs. With fewer than six children, the
        /// Controls indexer throws.
        /// </summary>
        private void __Render__bctrl_77(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            // Briefing_Spinner is rendered first inside the streaming-content container, ahead of
            // the sidebar column.
            __output.Write("\n    <div class=\"container-fluid global-container\">\n" +
                    "        <div id=\"briefing-streaming-content-container\">\n" +
                    "            ");
            ((System.Web.UI.Control)(parameterContainer.Controls[0])).RenderControl(__output);
            // Bootstrap grid classes give the sidebar 2 of 12 columns at lg and 3 at md, and the
            // content column below takes 10 and 9, so together they fill one row (2+10=12,
            // 3+9=12). #sidebar is laid out as a fixed-layout table at full width, and
            // Briefing_Sidebar goes in its row group.
            __output.Write("\n            <div id=\"sidebar-container\" class=\"col-lg-2 col-md-3 nopadding\">\n" +
                    "                <div id=\"sidebar\" style=\"display: table; width: 100%; table-layout: fixed;\">\n" +
                    "                    <div class=\"sidebar-table-row-group\">\n" +
                    "                        <div class=\"sidebar-table-row\">\n" +
                    "                            <div class=\"sidebar-content\">\n" +
                    "                                ");
            ((System.Web.UI.Control)(parameterContainer.Controls[1])).RenderControl(__output);
            // Briefing_SidebarFooter is written into the footer group of #sidebar, after the
            // Briefing_Sidebar row group.
            __output.Write("\n                            </div>\n" +
                    "                        </div>\n" +
                    "                    </div>\n" +
                    "                    <div class=\"sidebar-table-footer-group\">\n" +
                    "                        <div class=\"sidebar-table-row\">\n" +
                    "                            <div class=\"sidebar-footer\">\n" +
                    "                                ");
            ((System.Web.UI.Control)(parameterContainer.Controls[2])).RenderControl(__output);
            // The content column opens with a small link list pinned to the top right, ahead of
            // the content wrapper.
            __output.Write("\n                            </div>\n" +
                    "                        </div>\n" +
                    "                    </div>\n" +
                    "                </div>\n" +
                    "            </div>\n" +
                    "            <div id=\"briefing-content\" class=\"col-lg-10 col-md-9 nopadding\">\n" +
                    "                <ul class=\"pinned-to-top-right-container learning-panel-container\">\n" +
                    "                    <li>\n" +
                    "                        <a class=\"learning-panel-icon\" href=\"");
            // Url.Action builds the URL of the Index action on the Splash controller from the
            // current routing. The back-to-briefings link that follows gets only "#" as its href.
            __output.Write(this.Url.Action("Index", "Splash"));
            __output.Write("\"></a>\n                    </li>\n" +
                    "                    <li>\n" +
                    "                        <a id=\"back-to-briefings-list-link\" class=\"learning-panel-icon leaning-panel-back-icon\" href=\"#\"></a>\n" +
                    "                    </li>\n" +
                    "                </ul>\n" +
                    "                <div class=\"content-wrapper\">\n" +
                    "                    <div id=\"content\" style=\"padding: 10px;\">\n" +
                    "                        <div id=\"content-table\">\n" +
                    "                            <div class=\"content-row\">\n" +
                    "                                ");
            ((System.Web.UI.Control)(parameterContainer.Controls[3])).RenderControl(__output);
            // After the content column, #mobile-sidebar repeats the footer-group layout and holds
            // Briefing_SidebarBottom; the style block from the CSS region hides it unless a child
            // page's CSS shows it again.
            __output.Write("\n                            </div>\n" +
                    "                        </div>\n" +
                    "                    </div>\n" +
                    "                </div>\n" +
                    "            </div>\n" +
                    "            <div id=\"mobile-sidebar\" class=\"col-lg-2 col-md-3 nopadding\">\n" +
                    "                <div style=\"display: table; width: 100%; table-layout: fixed;\">\n" +
                    "                    <div class=\"sidebar-table-footer-group\">\n" +
                    "                        <div class=\"sidebar-table-row\">\n" +
                    "                            <div class=\"sidebar-footer\">\n" +
                    "                                ");
            ((System.Web.UI.Control)(parameterContainer.Controls[4])).RenderControl(__output);
            // Briefing_SidebarPagerEnablingJs is written last, after the global container is
            // closed, so its output follows all of the layout markup above.
            __output.Write("\n                            </div>\n" +
                    "                        </div>\n" +
                    "                    </div>\n" +
                    "                </div>\n" +
                    "            </div>\n" +
                    "        </div>\n" +
                    "    </div>\n" +
                    "\n" +
                    "    ");
            ((System.Web.UI.Control)(parameterContainer.Controls[5])).RenderControl(__output);
            __output.Write("\n");
        }
        
        /// <summary>
        /// Builds the six placeholders of the Briefing_Body region and adds them in the order the
        /// render delegate indexes. Adding or reordering a placeholder means changing the Controls
        /// indexes in __Render__bctrl_77 to match. Each build call comes before its add, because
        /// the build assigns the field the add reads.
        /// </summary>
        private void __BuildControl__bctrl_77(System.Web.UI.Control __ctrl)
        {
            this.__BuildControl_Briefing_Spinner();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.Briefing_Spinner);
            this.__BuildControl_Briefing_Sidebar();
            __parser.AddParsedSubObject(this.Briefing_Sidebar);
            this.__BuildControl_Briefing_SidebarFooter();
            __parser.AddParsedSubObject(this.Briefing_SidebarFooter);
            this.__BuildControl_Briefing_Content();
            __parser.AddParsedSubObject(this.Briefing_Content);
            this.__BuildControl_Briefing_SidebarBottom();
            __parser.AddParsedSubObject(this.Briefing_SidebarBottom);
            this.__BuildControl_Briefing_SidebarPagerEnablingJs();
            __parser.AddParsedSubObject(this.Briefing_SidebarPagerEnablingJs);
            // Once the delegate is set, the container writes only what __Render__bctrl_77 writes.
            // Its children appear only where that method calls RenderControl on them.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_77));
        }
        
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Spinner()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Spinner = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Spinner";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Spinner = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Spinner"]));
            }
            if ((this.__Template_Briefing_Spinner != null)) {
                this.__Template_Briefing_Spinner.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Sidebar()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Sidebar = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Sidebar";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Sidebar = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Sidebar"]));
            }
            if ((this.__Template_Briefing_Sidebar != null)) {
                this.__Template_Briefing_Sidebar.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarFooter()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_SidebarFooter = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_SidebarFooter";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_SidebarFooter = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarFooter"]));
            }
            if ((this.__Template_Briefing_SidebarFooter != null)) {
                this.__Template_Briefing_SidebarFooter.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Content()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Content = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Content";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Content = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Content"]));
            }
            if ((this.__Template_Briefing_Content != null)) {
                this.__Template_Briefing_Content.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Although its name mentions the sidebar, this placeholder is rendered inside
        /// #mobile-sidebar, not #sidebar.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarBottom()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_SidebarBottom = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_SidebarBottom";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_SidebarBottom = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarBottom"]));
            }
            if ((this.__Template_Briefing_SidebarBottom != null)) {
                this.__Template_Briefing_SidebarBottom.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// This is the only placeholder with default content. When the child page supplies no
        /// template, it gets a script that calls the sidebar method on #sidebar once jQuery reports
        /// the DOM ready. A child page that supplies this region replaces that script.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarPagerEnablingJs()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_SidebarPagerEnablingJs = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_SidebarPagerEnablingJs";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_SidebarPagerEnablingJs = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarPagerEnablingJs"]));
            }
            if ((this.__Template_Briefing_SidebarPagerEnablingJs != null)) {
                this.__Template_Briefing_SidebarPagerEnablingJs.InstantiateIn(@__ctrl);
            }
            else {
                // The default script uses $ and a sidebar method on jQuery objects, so both must
                // already be defined when it runs.
                global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t\t<script type=\"text/javascript\">\n\t\t\t$(function() {\n\t\t\t    $(\'#side" +
                            "bar\').sidebar();\n\t\t\t});\n\t\t</script>\n\t"));
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the control tree right after base initialization. Request.ValidateInput then
        /// turns on request validation, which is checked lazily: later reads of form, query-string
        /// or cookie values that hold potentially dangerous markup throw
        /// HttpRequestValidationException.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(StreamingContentScreenMasterPage.__stringResource, 0);
            this.__BuildControlTree(this);
            this.Request.ValidateInput();
        }
        
        static StreamingContentScreenMasterPage()
        {
        }
    }
}
