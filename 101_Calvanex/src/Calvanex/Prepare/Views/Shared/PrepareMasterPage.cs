#pragma warning disable 1591

namespace Calvanex.Prepare.Views.Shared {
    
    
    /// <summary>
    /// Prepare-area master page. Every page using it also gets the logout partial in its status
    /// region.
    /// </summary>
    public class PrepareMasterPage : Calvanex.Web.Controllers.Learning.IntegratableMasterPage<object> {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        /// <summary>
        ///calvanex_prepare_head control.
        ///</summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Prepare_Head;
        
        /// <summary>
        ///calvanex_prepare_head template property.
        ///</summary>
        private System.Web.UI.ITemplate __Template_Calvanex_Prepare_Head;
        
        /// <summary>
        ///calvanex_prepare_js control.
        ///</summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Prepare_Js;
        
        /// <summary>
        ///calvanex_prepare_js template property.
        ///</summary>
        private System.Web.UI.ITemplate __Template_Calvanex_Prepare_Js;
        
        /// <summary>
        ///calvanex_prepare_css control.
        ///</summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Prepare_Css;
        
        /// <summary>
        ///calvanex_prepare_css template property.
        ///</summary>
        private System.Web.UI.ITemplate __Template_Calvanex_Prepare_Css;
        
        /// <summary>
        ///calvanex_prepare_status control.
        ///</summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Prepare_Status;
        
        /// <summary>
        ///calvanex_prepare_status template property.
        ///</summary>
        private System.Web.UI.ITemplate __Template_Calvanex_Prepare_Status;
        
        /// <summary>
        ///calvanex_prepare_navigation control.
        ///</summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Prepare_Navigation;
        
        /// <summary>
        ///calvanex_prepare_navigation template property.
        ///</summary>
        private System.Web.UI.ITemplate __Template_Calvanex_Prepare_Navigation;
        
        /// <summary>
        ///calvanex_prepare_sidebar control.
        ///</summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Prepare_Sidebar;
        
        /// <summary>
        ///calvanex_prepare_sidebar template property.
        ///</summary>
        private System.Web.UI.ITemplate __Template_Calvanex_Prepare_Sidebar;
        
        /// <summary>
        ///calvanex_prepare_breadcrumb control.
        ///</summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Prepare_Breadcrumb;
        
        /// <summary>
        ///calvanex_prepare_breadcrumb template property.
        ///</summary>
        private System.Web.UI.ITemplate __Template_Calvanex_Prepare_Breadcrumb;
        
        /// <summary>
        ///calvanex_prepare_content control.
        ///</summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Prepare_Content;
        
        /// <summary>
        ///calvanex_prepare_content template property.
        ///</summary>
        private System.Web.UI.ITemplate __Template_Calvanex_Prepare_Content;
        
        /// <summary>
        ///Static constructor of content machinery.
        ///</summary>
        static PrepareMasterPage() {
        }
        
        /// <summary>
        ///Full-featured constructor.
        ///</summary>
        public PrepareMasterPage() {
            this.AppRelativeVirtualPath = "~/Views/Shared/Prepare.master";
            if ((__initialized == false)) {
                __initialized = true;
            }
            // These names are the only regions content pages may target. A Content control naming
            // any other placeholder fails when the page is built.
            System.Collections.IList __keys = this.ContentPlaceHolders;
            __keys.Add("calvanex_prepare_head");
            __keys.Add("calvanex_prepare_js");
            __keys.Add("calvanex_prepare_css");
            __keys.Add("calvanex_prepare_status");
            __keys.Add("calvanex_prepare_navigation");
            __keys.Add("calvanex_prepare_sidebar");
            __keys.Add("calvanex_prepare_breadcrumb");
            __keys.Add("calvanex_prepare_content");
        }
        
        /// <summary>
        /// The value lives in a static field, so setting it on one instance changes it for every
        /// instance of this type.
        /// </summary>
        [System.Obsolete]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>ApplicationInstance</c>.
        ///</summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Calvanex_Prepare_Head</c>.
        ///</summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Prepare_Head {
            get {
                return this.__Template_Calvanex_Prepare_Head;
            }
            set {
                this.__Template_Calvanex_Prepare_Head = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Calvanex_Prepare_Js</c>.
        ///</summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Prepare_Js {
            get {
                return this.__Template_Calvanex_Prepare_Js;
            }
            set {
                this.__Template_Calvanex_Prepare_Js = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Calvanex_Prepare_Css</c>.
        ///</summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Prepare_Css {
            get {
                return this.__Template_Calvanex_Prepare_Css;
            }
            set {
                this.__Template_Calvanex_Prepare_Css = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Calvanex_Prepare_Status</c>.
        ///</summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Prepare_Status {
            get {
                return this.__Template_Calvanex_Prepare_Status;
            }
            set {
                this.__Template_Calvanex_Prepare_Status = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Calvanex_Prepare_Navigation</c>.
        ///</summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Prepare_Navigation {
            get {
                return this.__Template_Calvanex_Prepare_Navigation;
            }
            set {
                this.__Template_Calvanex_Prepare_Navigation = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Calvanex_Prepare_Sidebar</c>.
        ///</summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Prepare_Sidebar {
            get {
                return this.__Template_Calvanex_Prepare_Sidebar;
            }
            set {
                this.__Template_Calvanex_Prepare_Sidebar = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Calvanex_Prepare_Breadcrumb</c>.
        ///</summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Prepare_Breadcrumb {
            get {
                return this.__Template_Calvanex_Prepare_Breadcrumb;
            }
            set {
                this.__Template_Calvanex_Prepare_Breadcrumb = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Calvanex_Prepare_Content</c>.
        ///</summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Prepare_Content {
            get {
                return this.__Template_Calvanex_Prepare_Content;
            }
            set {
                this.__Template_Calvanex_Prepare_Content = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Profile</c>.
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast requires the configured profile to be DefaultProfile or derived from
                // it. Any other profile type throws InvalidCastException on access.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///Build control tree for content machinery holder.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControlTree(PrepareMasterPage __ctrl) {
            // This master sits inside Layout.master. Each template added below fills one of the
            // parent's Calvanex_* regions and wraps one of this master's own placeholders.
            __ctrl.MasterPageFile = "~/Views/Shared/Layout.master";
            this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_73)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_74)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_75)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Status", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_76)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Navigation", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_77)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Sidebar", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_78)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // The breadcrumb has no parent region of its own. It is placed inside the parent's
            // Calvanex_Content, ahead of the page content.
            this.AddContentTemplate("Calvanex_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_79)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        ///__Render__bctrl_73 method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __Render__bctrl_73(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            // Title is assigned while rendering, so it overrides any Page.Title a content page set
            // earlier in the request.
            this.Page.Title = Calvanex.I18N.Calvanex.Prepare.Title;
            // Controls[0] is the head placeholder, the only child added in
            // __BuildControl__bctrl_73. Adding another child ahead of it would shift this index to
            // the wrong control.
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n");
        }
        
        /// <summary>
        ///__BuildControl__bctrl_73 method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControl__bctrl_73(System.Web.UI.Control __ctrl) {
            this.__BuildControl_Calvanex_Prepare_Head();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.Calvanex_Prepare_Head);
            // With a render delegate set, the container no longer renders its children itself.
            // Only what __Render__bctrl_73 writes reaches the output.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_73));
        }
        
        /// <summary>
        ///__BuildControl_Calvanex_Prepare_Head method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Prepare_Head() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            // The field is assigned before the template is instantiated, so the build methods
            // above can add this.Calvanex_Prepare_Head right after this call.
            this.Calvanex_Prepare_Head = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Prepare_Head";
            // ContentTemplates is null when no content page supplies regions. The placeholder is
            // then left empty, since this master defines no default content.
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Prepare_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_Prepare_Head"))]));
            }
            // A content page that omits this region leaves the template null, and the placeholder
            // renders nothing.
            if ((this.__Template_Calvanex_Prepare_Head != null)) {
                this.__Template_Calvanex_Prepare_Head.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        ///__BuildControl__bctrl_74 method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControl__bctrl_74(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Calvanex_Prepare_Js();
            __parser.AddParsedSubObject(this.Calvanex_Prepare_Js);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        ///__BuildControl_Calvanex_Prepare_Js method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Prepare_Js() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Prepare_Js = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Prepare_Js";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Prepare_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_Prepare_Js"))]));
            }
            if ((this.__Template_Calvanex_Prepare_Js != null)) {
                this.__Template_Calvanex_Prepare_Js.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        ///__BuildControl__bctrl_75 method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControl__bctrl_75(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Calvanex_Prepare_Css();
            __parser.AddParsedSubObject(this.Calvanex_Prepare_Css);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        ///__BuildControl_Calvanex_Prepare_Css method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Prepare_Css() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Prepare_Css = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Prepare_Css";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Prepare_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_Prepare_Css"))]));
            }
            if ((this.__Template_Calvanex_Prepare_Css != null)) {
                this.__Template_Calvanex_Prepare_Css.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        ///__Render__bctrl_76 method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __Render__bctrl_76(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            // Controls[0] is the status placeholder, the only child added in
            // __BuildControl__bctrl_76. Its content is written before the logout partial.
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n    ");
            // Every page on this master gets the logout partial after its own status content,
            // whether or not the page fills the status region.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(this.Html)), "PrepareLogout");
        }
        
        /// <summary>
        ///__BuildControl__bctrl_76 method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControl__bctrl_76(System.Web.UI.Control __ctrl) {
            this.__BuildControl_Calvanex_Prepare_Status();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.Calvanex_Prepare_Status);
            // As with the head region, this delegate replaces the container's own child rendering,
            // so the order here is the order in the page.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_76));
        }
        
        /// <summary>
        ///__BuildControl_Calvanex_Prepare_Status method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Prepare_Status() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Prepare_Status = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Prepare_Status";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Prepare_Status = ((System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_Prepare_Status"))]));
            }
            if ((this.__Template_Calvanex_Prepare_Status != null)) {
                this.__Template_Calvanex_Prepare_Status.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        ///__BuildControl__bctrl_77 method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControl__bctrl_77(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Calvanex_Prepare_Navigation();
            __parser.AddParsedSubObject(this.Calvanex_Prepare_Navigation);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        ///__BuildControl_Calvanex_Prepare_Navigation method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Prepare_Navigation() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Prepare_Navigation = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Prepare_Navigation";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Prepare_Navigation = ((System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_Prepare_Navigation"))]));
            }
            if ((this.__Template_Calvanex_Prepare_Navigation != null)) {
                this.__Template_Calvanex_Prepare_Navigation.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        ///__BuildControl__bctrl_78 method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControl__bctrl_78(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Calvanex_Prepare_Sidebar();
            __parser.AddParsedSubObject(this.Calvanex_Prepare_Sidebar);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        ///__BuildControl_Calvanex_Prepare_Sidebar method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Prepare_Sidebar() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Prepare_Sidebar = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Prepare_Sidebar";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Prepare_Sidebar = ((System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_Prepare_Sidebar"))]));
            }
            if ((this.__Template_Calvanex_Prepare_Sidebar != null)) {
                this.__Template_Calvanex_Prepare_Sidebar.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        ///__BuildControl__bctrl_79 method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControl__bctrl_79(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The wrapper id "breadcrumb" is written by this master around whatever the content
            // page puts in the breadcrumb region.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <div id=\"breadcrumb\">\n        "));
            this.__BuildControl_Calvanex_Prepare_Breadcrumb();
            __parser.AddParsedSubObject(this.Calvanex_Prepare_Breadcrumb);
            // The clearing div ends any floats inside the breadcrumb, so the page content starts
            // below it.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    </div>\n    <div style=\"clear: both;\"></div>\n    "));
            this.__BuildControl_Calvanex_Prepare_Content();
            __parser.AddParsedSubObject(this.Calvanex_Prepare_Content);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        ///__BuildControl_Calvanex_Prepare_Breadcrumb method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Prepare_Breadcrumb() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Prepare_Breadcrumb = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Prepare_Breadcrumb";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Prepare_Breadcrumb = ((System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_Prepare_Breadcrumb"))]));
            }
            if ((this.__Template_Calvanex_Prepare_Breadcrumb != null)) {
                this.__Template_Calvanex_Prepare_Breadcrumb.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        ///__BuildControl_Calvanex_Prepare_Content method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Prepare_Content() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Prepare_Content = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Prepare_Content";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Prepare_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_Prepare_Content"))]));
            }
            if ((this.__Template_Calvanex_Prepare_Content != null)) {
                this.__Template_Calvanex_Prepare_Content.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        ///FrameworkInitialize method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///Any changes made to this method will be lost if it is regenerated.
        ///</remarks>
        protected override void FrameworkInitialize() {
            // The base runs first, then the control tree is built. Placeholders and content
            // templates therefore exist before the control lifecycle continues.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// Writes a fixed close-window link with a localized caption. No model or integration state is
    /// read.
    /// </summary>
    public class PrepareCloseWindowUserControl : Calvanex.Web.Controllers.Learning.IntegratableUserControl<object> {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        /// <summary>
        ///Static constructor of content machinery.
        ///</summary>
        static PrepareCloseWindowUserControl() {
        }
        
        /// <summary>
        ///Full-featured constructor.
        ///</summary>
        public PrepareCloseWindowUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/PrepareCloseWindow.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        [System.Obsolete]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>ApplicationInstance</c>.
        ///</summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Profile</c>.
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///__RenderTree method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // Returning false stops the browser from following "#". Browsers generally let script
            // close only a window that script opened, so in other windows the click has no visible
            // effect.
            __output.Write("<a class=\"status-link\" onclick=\"javascript: window.close(); return false;\"  " +
                    "href=\"#\">\n    <table>\n        <tr>\n            <td><div class=\"icon i" +
                    "con-finish-flag\"></div></td>\n            <td class=\"text\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.CloseWindow);
            __output.Write("</td>\n        </tr>\n    </table>\n</a>");
        }
        
        /// <summary>
        ///__BuildControlTree method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControlTree(PrepareCloseWindowUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        ///FrameworkInitialize method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///Any changes made to this method will be lost if it is regenerated.
        ///</remarks>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// Writes the finish-preparation link and the forms it submits. Every form posts to StHome with
    /// mode "Prepare", and all of them share the id logout-form.
    /// </summary>
    public class PrepareLogoutUserControl : Calvanex.Web.Controllers.Learning.IntegratableUserControl<object> {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        /// <summary>
        ///Static constructor of content machinery.
        ///</summary>
        static PrepareLogoutUserControl() {
        }
        
        /// <summary>
        ///Full-featured constructor.
        ///</summary>
        public PrepareLogoutUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/PrepareLogout.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        [System.Obsolete]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>ApplicationInstance</c>.
        ///</summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Profile</c>.
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///__RenderTree method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // A briefing form is written only when the model implements IRefererViewModel and its
            // Referer is not null, empty or whitespace. Any other model type, or a null model,
            // skips straight to the integration check.
            Calvanex.Prepare.ViewModels.IRefererViewModel model = this.Model as Calvanex.Prepare.ViewModels.IRefererViewModel;
            if (((model != null) 
                        && (string.IsNullOrWhiteSpace(model.Referer) != true))) {
                // Disposing the form at once writes an empty form element, so the post carries
                // nothing but what the action URL holds, here mode and referer.
                System.Web.Mvc.Html.FormExtensions.BeginForm(((System.Web.Mvc.HtmlHelper)(this.Html)), "ReturnToBriefing", "StHome", new {
                    mode = "Prepare",
                    referer = model.Referer}, System.Web.Mvc.FormMethod.Post, new {
                    id = "logout-form",
                    autocomplete = "off"
                }).Dispose();
            }
            // Only the IntegratedAndAuthorized state returns the user to the referring system.
            // Every other state gets the plain logout form. Exactly one of these two forms is
            // always written.
            if ((this.IntegrationContext.IntegrationState == Calvanex.Domain.Exam.NHibernate.Auth.IntegrationAuthorizationContextState.IntegratedAndAuthorized)) {
                System.Web.Mvc.Html.FormExtensions.BeginForm(((System.Web.Mvc.HtmlHelper)(this.Html)), "ReturnToRefereingSystem", "StHome", new {
                    mode = "Prepare"}, System.Web.Mvc.FormMethod.Post, new {
                    id = "logout-form",
                    autocomplete = "off"
                }).Dispose();
            }
            else {
                System.Web.Mvc.Html.FormExtensions.BeginForm(((System.Web.Mvc.HtmlHelper)(this.Html)), "Logout", "StHome", new {
                    mode = "Prepare"}, System.Web.Mvc.FormMethod.Post, new {
                    id = "logout-form",
                    autocomplete = "off"
                }).Dispose();
            }
            // The link submits the first element jQuery finds for "#logout-form". With a referer
            // present, two forms carry that id, and the briefing form is written first, so it is
            // the one submitted. Without a referer, the integration or logout form is the only
            // one.
            __output.Write("<script type=\"text/javascript\">\n    function logout() {\n           $(\'#lo" +
                    "gout-form\')[0].submit();\n    }\n</script>\n\n\n\n\n<a class=\"status" +
                    "-link\" onclick=\"logout()\">\n    <table>\n        <tr>\n            <td>" +
                    "<div class=\"icon icon-finish-flag\"></div></td>\n            <td class=\"tex" +
                    "t\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.FinishPreparation);
            __output.Write("</td>\n        </tr>\n    </table>\n</a>\n\n");
        }
        
        /// <summary>
        ///__BuildControlTree method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControlTree(PrepareLogoutUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        ///FrameworkInitialize method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///Any changes made to this method will be lost if it is regenerated.
        ///</remarks>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// Picks the same forms as PrepareLogoutUserControl but draws no link of its own. It wires the
    /// page's existing #finish-preparation element to submit instead. The form choices in both
    /// controls need to be kept in step.
    /// </summary>
    public class PrepareLogoutAlternativeUserControl : Calvanex.Web.Controllers.Learning.IntegratableUserControl<object> {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        /// <summary>
        ///Static constructor of content machinery.
        ///</summary>
        static PrepareLogoutAlternativeUserControl() {
        }
        
        /// <summary>
        ///Full-featured constructor.
        ///</summary>
        public PrepareLogoutAlternativeUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/PrepareLogoutAlternative.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        [System.Obsolete]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>ApplicationInstance</c>.
        ///</summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Profile</c>.
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///__RenderTree method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            Calvanex.Prepare.ViewModels.IRefererViewModel model = this.Model as Calvanex.Prepare.ViewModels.IRefererViewModel;
            if (((model != null) 
                        && (string.IsNullOrWhiteSpace(model.Referer) != true))) {
                System.Web.Mvc.Html.FormExtensions.BeginForm(((System.Web.Mvc.HtmlHelper)(this.Html)), "ReturnToBriefing", "StHome", new {
                    mode = "Prepare",
                    referer = model.Referer}, System.Web.Mvc.FormMethod.Post, new {
                    id = "logout-form",
                    autocomplete = "off"
                }).Dispose();
            }
            if ((this.IntegrationContext.IntegrationState == Calvanex.Domain.Exam.NHibernate.Auth.IntegrationAuthorizationContextState.IntegratedAndAuthorized)) {
                System.Web.Mvc.Html.FormExtensions.BeginForm(((System.Web.Mvc.HtmlHelper)(this.Html)), "ReturnToRefereingSystem", "StHome", new {
                    mode = "Prepare"}, System.Web.Mvc.FormMethod.Post, new {
                    id = "logout-form",
                    autocomplete = "off"
                }).Dispose();
            }
            else {
                System.Web.Mvc.Html.FormExtensions.BeginForm(((System.Web.Mvc.HtmlHelper)(this.Html)), "Logout", "StHome", new {
                    mode = "Prepare"}, System.Web.Mvc.FormMethod.Post, new {
                    id = "logout-form",
                    autocomplete = "off"
                }).Dispose();
            }
            // The click handler is bound as soon as this script runs. The element with id
            // finish-preparation must therefore already be in the document, and jQuery loaded,
            // before this partial is output. off('click') drops earlier click handlers on that
            // element, so a repeated render still submits once per click, but it also removes any
            // other click handler placed there.
            __output.Write("<script type=\"text/javascript\">\n    function logout() {\n        $(\'#logou" +
                    "t-form\')[0].submit();\n    }\n\n    $(\"#finish-preparation\").off(\'click\'" +
                    ").on(\'click\', function () {\n        logout();\n    })\n</script>\n\n");
        }
        
        /// <summary>
        ///__BuildControlTree method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControlTree(PrepareLogoutAlternativeUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        ///FrameworkInitialize method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///Any changes made to this method will be lost if it is regenerated.
        ///</remarks>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// Derives from ViewUserControl rather than the integratable base, so no integration context is
    /// available. It writes the dialog host, the info URL and the row action template.
    /// </summary>
    public class QuestionInfoHistoryTemplateUserControl : System.Web.Mvc.ViewUserControl {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        /// <summary>
        ///Static constructor of content machinery.
        ///</summary>
        static QuestionInfoHistoryTemplateUserControl() {
        }
        
        /// <summary>
        ///Full-featured constructor.
        ///</summary>
        public QuestionInfoHistoryTemplateUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/QuestionInfoHistoryTemplate.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        [System.Obsolete]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>ApplicationInstance</c>.
        ///</summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        ///Auto-generated accessor property for <c>Profile</c>.
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///__RenderTree method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("<div title=\"");
            __output.Write(Calvanex.I18N.Calvanex.Archive.QuestionInfoTitle);
            // window.Archive must already exist when this script runs. Assigning to a property of
            // an undefined object throws and the URL is never stored.
            __output.Write("\" id=\"question-dialog\"></div>\n<script type=\"text/javascript\">window.Arch" +
                    "ive.questionInfoUrl = \'");
            // Url.Action builds the path under the application's virtual directory, so client
            // script does not need to know where the site is mounted.
            __output.Write(this.Url.Action("ResultQuestionInfoHistory", "StHome"));
            // The text/html script type keeps the browser from running or showing this block. Its
            // data-bind needs Archive.showQuestionInfo in scope where the template is applied.
            __output.Write("\';</script>\n\n<script id=\"question-info-action\" type=\"text/html\">\n\t<a" +
                    " href=\"#\" class=\"icon icon-info action\" title=\"");
            __output.Write(Calvanex.I18N.Calvanex.Archive.QuestionInfoTitle);
            __output.Write("\" data-bind=\"click: Archive.showQuestionInfo\"></a>\n</script>\t");
        }
        
        /// <summary>
        ///__BuildControlTree method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///</remarks>
        private void __BuildControlTree(QuestionInfoHistoryTemplateUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        ///FrameworkInitialize method.
        ///</summary>
        /// <remarks>
        ///This method was generated by code generation engine.
        ///Any changes made to this method will be lost if it is regenerated.
        ///</remarks>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
