/*
 * Defines a nested master page that renders inside a parent master and fills four of its regions:
 * head, CSS, JS and body. Inside those regions it offers eleven placeholders of its own to child
 * views. The constructor registers those eleven names, and FrameworkInitialize builds the control
 * tree, which sets the parent master file and registers one compiled template per parent region.
 * When the parent instantiates a region, that template's builder creates the matching
 * ContentPlaceHolder, looks up the child's template under the same ID in ContentTemplates and
 * instantiates it, between fixed HTML literals that lay out a sidebar beside a content area. Only
 * the sidebar pager placeholder has default markup of its own when the child supplies nothing.
 */
namespace Calvanex.Views.Shared {
    using System;
    using System.Collections;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Each protected ContentPlaceHolder field is paired with a private ITemplate field holding the
    /// child's content for it. A placeholder field is assigned only when its build method runs, so
    /// it stays null until the parent instantiates the region that contains it.
    /// </summary>
    public class BriefingTouchWithSidebarMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage {
        
        /// <summary>
        /// Static, so one flag is shared by every instance; it becomes true on the first
        /// construction and stays true.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Static backing for the AutoHandlers override, so a value set through one instance is
        /// seen by every instance.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Each placeholder's ID, set by its build method, is the key a child view uses to target
        /// it, and it matches the lowercased name registered in the constructor.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Head;
        
        private System.Web.UI.ITemplate __Template_Briefing_Head;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Css;
        
        private System.Web.UI.ITemplate __Template_Briefing_Css;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Js;
        
        private System.Web.UI.ITemplate __Template_Briefing_Js;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Spinner;
        
        private System.Web.UI.ITemplate __Template_Briefing_Spinner;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Sidebar;
        
        private System.Web.UI.ITemplate __Template_Briefing_Sidebar;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_SidebarFooter;
        
        private System.Web.UI.ITemplate __Template_Briefing_SidebarFooter;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Content;
        
        private System.Web.UI.ITemplate __Template_Briefing_Content;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_ContentFooter;
        
        private System.Web.UI.ITemplate __Template_Briefing_ContentFooter;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_BottomPanel;
        
        private System.Web.UI.ITemplate __Template_Briefing_BottomPanel;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_SidebarBottom;
        
        private System.Web.UI.ITemplate __Template_Briefing_SidebarBottom;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_SidebarPagerEnablingJs;
        
        private System.Web.UI.ITemplate __Template_Briefing_SidebarPagerEnablingJs;
        
        /// <summary>
        /// Sets this master's app-relative path, then lists its own placeholder names on the
        /// ContentPlaceHolders collection. These names are the regions a child view may fill here.
        /// The master page framework does not accept child content for a region that is not listed.
        /// </summary>
        public BriefingTouchWithSidebarMasterPage() {
            this.AppRelativeVirtualPath = "~/Views/Shared/BriefingTouchWithSidebar.master";
            if ((__initialized == false)) {
                __initialized = true;
            }
            // Briefing_Body is not listed because it is a region of the parent master that this
            // class fills itself; it is not offered to children. Each name below is the lowercase
            // form of a placeholder ID built further down, for example briefing_sidebarfooter for
            // Briefing_SidebarFooter.
            System.Collections.IList __fileDependencies = this.ContentPlaceHolders;
            __fileDependencies.Add("briefing_head");
            __fileDependencies.Add("briefing_css");
            __fileDependencies.Add("briefing_js");
            __fileDependencies.Add("briefing_spinner");
            __fileDependencies.Add("briefing_sidebar");
            __fileDependencies.Add("briefing_sidebarfooter");
            __fileDependencies.Add("briefing_content");
            __fileDependencies.Add("briefing_contentfooter");
            __fileDependencies.Add("briefing_bottompanel");
            __fileDependencies.Add("briefing_sidebarbottom");
            __fileDependencies.Add("briefing_sidebarpagerenablingjs");
        }
        
        /// <summary>
        /// Overrides the base member and reads and writes the shared static field rather than
        /// per-instance state.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Reads through Context, so it needs a current request context; outside one, the
        /// dereference fails.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Exposes the child's template for this region. TemplateInstance.Single declares that the
        /// template is instantiated at most once per page, so controls declared inside it can be
        /// reached as direct members. The build method overwrites the backing field from
        /// ContentTemplates whenever that dictionary exists. The ten properties that follow follow
        /// the same pattern.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Head {
            get {
                return this.__Template_Briefing_Head;
            }
            set {
                this.__Template_Briefing_Head = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Css {
            get {
                return this.__Template_Briefing_Css;
            }
            set {
                this.__Template_Briefing_Css = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Js {
            get {
                return this.__Template_Briefing_Js;
            }
            set {
                this.__Template_Briefing_Js = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Spinner {
            get {
                return this.__Template_Briefing_Spinner;
            }
            set {
                this.__Template_Briefing_Spinner = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Sidebar {
            get {
                return this.__Template_Briefing_Sidebar;
            }
            set {
                this.__Template_Briefing_Sidebar = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarFooter {
            get {
                return this.__Template_Briefing_SidebarFooter;
            }
            set {
                this.__Template_Briefing_SidebarFooter = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Content {
            get {
                return this.__Template_Briefing_Content;
            }
            set {
                this.__Template_Briefing_Content = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_ContentFooter {
            get {
                return this.__Template_Briefing_ContentFooter;
            }
            set {
                this.__Template_Briefing_ContentFooter = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_BottomPanel {
            get {
                return this.__Template_Briefing_BottomPanel;
            }
            set {
                this.__Template_Briefing_BottomPanel = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarBottom {
            get {
                return this.__Template_Briefing_SidebarBottom;
            }
            set {
                this.__Template_Briefing_SidebarBottom = value;
            }
        }
        
        /// <summary>
        /// This property has the same shape as the others, but its placeholder is the only one
        /// whose build method supplies default markup when this value ends up null.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarPagerEnablingJs {
            get {
                return this.__Template_Briefing_SidebarPagerEnablingJs;
            }
            set {
                this.__Template_Briefing_SidebarPagerEnablingJs = value;
            }
        }
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile. If the configured profile object is of an
        /// incompatible type, the cast throws on access; a null profile yields null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Called once from FrameworkInitialize with this instance as __ctrl. Setting
        /// MasterPageFile here makes this master render inside BriefingTouch.master. The
        /// AddContentTemplate calls register, for each parent region, a delegate keyed by that
        /// region's ID. No placeholder of this master exists yet at this point; each is created
        /// only when the parent instantiates the region that holds it.
        /// </summary>
        private void __BuildControlTree(BriefingTouchWithSidebarMasterPage __ctrl) {
            this.MasterPageFile = "~/Views/Shared/BriefingTouch.master";
            this.AddContentTemplate("Briefing_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_18)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The whitespace literals sit between content blocks as children of this master, and
            // they keep the markup's spacing between the regions.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_19)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_20)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // The body template carries the whole visible layout, and eight of the eleven
            // placeholders are created inside it.
            this.AddContentTemplate("Briefing_Body", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_21)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t"));
        }

        /// <summary>
        /// Template body for the parent's Briefing_Head region. __ctrl is the container the parent
        /// supplies. This master's own Briefing_Head placeholder is placed inside it with only
        /// whitespace around it, so a child's head content passes through unchanged.
        /// </summary>
        private void __BuildControl__bctrl_18(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            // The build call must come before the add, because it assigns the Briefing_Head field
            // that the next line passes in; reversed, a null or stale control would be added.
            this.__BuildControl_Briefing_Head();
            __parser.AddParsedSubObject(this.Briefing_Head);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Creates the placeholder, stores it in its field, binds it to this master and gives it
        /// the ID that child views target. When ContentTemplates exists, the lookup replaces any
        /// template set earlier through the property with whatever the lookup yields. If the result
        /// is null, the placeholder is returned empty and renders nothing.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Head() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Head = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Head";
            // ContentTemplates can be null, for example when no child content reached this master,
            // so the check avoids indexing a null dictionary.
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Head"]));
            }
            // InstantiateIn adds the child's controls as children of this placeholder, which is
            // what places them at this point in the layout.
            if ((this.__Template_Briefing_Head != null)) {
                this.__Template_Briefing_Head.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Template body for the parent's CSS region. The inline style hides #mobile-sidebar by
        /// default. It is written before the child's Briefing_Css placeholder, so a child rule of
        /// equal specificity, coming later in the document, takes precedence over it.
        /// </summary>
        private void __BuildControl__bctrl_19(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style> \n        #mobile-sidebar {\n            display: none;\n        }\n    </style>\n\n    "));
            this.__BuildControl_Briefing_Css();
            __parser.AddParsedSubObject(this.Briefing_Css);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Same build pattern as the head placeholder, keyed by Briefing_Css.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Css() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Css = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Css";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Css"]));
            }
            if ((this.__Template_Briefing_Css != null)) {
                this.__Template_Briefing_Css.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Template body for the parent's JS region. It wraps this master's Briefing_Js placeholder
        /// in whitespace, in the same way as the head region.
        /// </summary>
        private void __BuildControl__bctrl_20(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Briefing_Js();
            __parser.AddParsedSubObject(this.Briefing_Js);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Js() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Js = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Js";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Js"]));
            }
            if ((this.__Template_Briefing_Js != null)) {
                this.__Template_Briefing_Js.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Template body for the parent's Briefing_Body region. It emits the grid layout and builds
        /// and adds the placeholders in document order: Spinner, Sidebar, SidebarFooter, Content,
        /// ContentFooter, BottomPanel, SidebarBottom, SidebarPagerEnablingJs. Each literal opens
        /// tags that a later literal closes across a placeholder boundary, so editing one literal
        /// means matching its counterpart to keep the HTML balanced.
        /// </summary>
        private void __BuildControl__bctrl_21(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t<div class=\"container-fluid global-container\">\n        <div id=\"briefing-content-container\" class=\"row\">\n            "));
            // The spinner slot sits inside the row before either column, so its content precedes
            // the sidebar in the document.
            this.__BuildControl_Briefing_Spinner();
            __parser.AddParsedSubObject(this.Briefing_Spinner);
            // The sidebar column uses col-lg-2 col-md-3 and the content column uses col-lg-10
            // col-md-9, so at each breakpoint they add up to the 12-column grid: 2+10 on large,
            // 3+9 on medium. Display table with table-layout fixed and width 100% makes the
            // sidebar's layout follow the column width rather than the width of its content.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n            <div id=\"sidebar-container\" class=\"col-lg-2 col-md-3 nopadding\">\n                <div id=\"sidebar\" style=\"display: table; width: 100%; table-layout: fixed;\">\n                    <div class=\"sidebar-table-row-group\">\n                        <div class=\"sidebar-table-row\">\n                            <div class=\"sidebar-content\">\n                                "));
            this.__BuildControl_Briefing_Sidebar();
            __parser.AddParsedSubObject(this.Briefing_Sidebar);
            // The sidebar footer block carries the id desktop-sidebar. The inline style in the CSS
            // region hides only #mobile-sidebar, not this block.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n                            </div>\n                        </div>\n                    </div>\n                    <div id=\"desktop-sidebar\" class=\"sidebar-table-footer-group\">\n                        <div class=\"sidebar-table-row\">\n                            <div class=\"sidebar-footer\">\n                                "));
            this.__BuildControl_Briefing_SidebarFooter();
            __parser.AddParsedSubObject(this.Briefing_SidebarFooter);
            // The content column wraps Briefing_Content in a row of the content table, followed by
            // a footer row.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n                            </div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n            <div id=\"briefing-content\" class=\"col-lg-10 col-md-9 nopadding\">\n                <div id=\"content\">\n                    <div id=\"content-table\">\n                        <div class=\"content-row\">\n                            "));
            this.__BuildControl_Briefing_Content();
            __parser.AddParsedSubObject(this.Briefing_Content);
            // ContentFooter and BottomPanel share one cell with position relative, which makes
            // that cell the containing block for any absolutely positioned content placed in
            // either of them.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n                        </div>\n                        <div class=\"content-footer\">\n                            <div style=\"display: table-cell; position: relative\">\n                                <div class=\"footer-buttons\">\n                                    "));
            this.__BuildControl_Briefing_ContentFooter();
            __parser.AddParsedSubObject(this.Briefing_ContentFooter);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n                                </div>\n                                "));
            this.__BuildControl_Briefing_BottomPanel();
            __parser.AddParsedSubObject(this.Briefing_BottomPanel);
            // The #mobile-sidebar column reuses the sidebar's width classes and is hidden by the
            // style from the CSS region. It holds Briefing_SidebarBottom, so that content is not
            // shown unless a later rule overrides the style.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n                            </div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n            <div id=\"mobile-sidebar\" class=\"col-lg-2 col-md-3 nopadding\">\n                <div id=\"sidebar-bottom\" style=\"display: table; width: 100%; table-layout: fixed;\">\n                    <div class=\"sidebar-table-footer-group\">\n                        <div class=\"sidebar-table-row\">\n                            <div class=\"sidebar-footer\">\n                                "));
            this.__BuildControl_Briefing_SidebarBottom();
            __parser.AddParsedSubObject(this.Briefing_SidebarBottom);
            // The pager script placeholder comes after all closing layout tags, so any script it
            // holds follows the #sidebar element in the document.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n                            </div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>\n\n    "));
            this.__BuildControl_Briefing_SidebarPagerEnablingJs();
            __parser.AddParsedSubObject(this.Briefing_SidebarPagerEnablingJs);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Builds the spinner placeholder with the standard lookup; with no child template, the row
        /// starts directly with the sidebar column.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Spinner() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Spinner = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Spinner";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Spinner = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Spinner"]));
            }
            if ((this.__Template_Briefing_Spinner != null)) {
                this.__Template_Briefing_Spinner.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Builds the main sidebar placeholder, whose content sits in the row group of the #sidebar
        /// table.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Sidebar() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Sidebar = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Sidebar";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Sidebar = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Sidebar"]));
            }
            if ((this.__Template_Briefing_Sidebar != null)) {
                this.__Template_Briefing_Sidebar.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Builds the desktop sidebar footer placeholder, located in the #desktop-sidebar block.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarFooter() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_SidebarFooter = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_SidebarFooter";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_SidebarFooter = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarFooter"]));
            }
            if ((this.__Template_Briefing_SidebarFooter != null)) {
                this.__Template_Briefing_SidebarFooter.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Builds the main content placeholder inside the content table's first row.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Content() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Content = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Content";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Content"]));
            }
            if ((this.__Template_Briefing_Content != null)) {
                this.__Template_Briefing_Content.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Builds the placeholder for the footer-buttons block in the content footer cell.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_ContentFooter() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_ContentFooter = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_ContentFooter";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_ContentFooter = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_ContentFooter"]));
            }
            if ((this.__Template_Briefing_ContentFooter != null)) {
                this.__Template_Briefing_ContentFooter.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Builds the bottom panel placeholder, which shares the relatively positioned footer cell
        /// with the footer buttons.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_BottomPanel() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_BottomPanel = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_BottomPanel";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_BottomPanel = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_BottomPanel"]));
            }
            if ((this.__Template_Briefing_BottomPanel != null)) {
                this.__Template_Briefing_BottomPanel.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Builds the placeholder shown inside #mobile-sidebar.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarBottom() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_SidebarBottom = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_SidebarBottom";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_SidebarBottom = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarBottom"]));
            }
            if ((this.__Template_Briefing_SidebarBottom != null)) {
                this.__Template_Briefing_SidebarBottom.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Unlike the other builders, this one has a fallback. When no template is found, or
        /// ContentTemplates is null, it adds a script that uses jQuery's ready handler to call
        /// sidebar() on the #sidebar element once the DOM is loaded. A child that supplies any
        /// template for this ID, even an empty one, replaces the script entirely, so the call does
        /// not happen.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarPagerEnablingJs() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_SidebarPagerEnablingJs = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_SidebarPagerEnablingJs";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_SidebarPagerEnablingJs = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarPagerEnablingJs"]));
            }
            if ((this.__Template_Briefing_SidebarPagerEnablingJs != null)) {
                this.__Template_Briefing_SidebarPagerEnablingJs.InstantiateIn(__ctrl);
            }
            else {
                // The default script is added as a literal child of the placeholder itself, so it
                // renders at the same position a child's content would.
                System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
                __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t\t<script type=\"text/javascript\">\n\t\t\t$(function() {\n\t\t\t    $(\'#sidebar\').sidebar();\n\t\t\t});\n\t\t</script>\n\t"));
            }
            return __ctrl;
        }

        /// <summary>
        /// Runs the base initialization first, then sets the string resource pointer with offset 0,
        /// then builds the tree. The tree build only registers the four parent-region templates;
        /// the placeholders are created later, when the parent master instantiates those regions.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
