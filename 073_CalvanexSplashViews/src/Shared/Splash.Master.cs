/*
 * Builds a nested master page that sits inside Layout.master and supplies content for six of that
 * layout's slots. Five of them each wrap an inner ContentPlaceHolder that content pages can fill,
 * and Calvanex_Navigation gets whitespace only. FrameworkInitialize calls __BuildControlTree,
 * which only registers one template builder per outer slot; the bctrl methods run later, when the
 * outer layout instantiates each slot. Each bctrl method first calls the matching
 * __BuildControl_Calvanex_Splash_* method, which creates the placeholder, stores it in its
 * protected field and instantiates the template held in ContentTemplates under that placeholder's
 * ID, and then adds the field to the slot. The constructor's lowercase list and the placeholder
 * IDs name the same five slots.
 */
namespace Calvanex.Splash.Views.Shared
{
    using System;
    using System.Collections;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Calvanex.Core.Mvc;
    
    
    /// <summary>
    /// Nests inside Layout.master. It fills the outer layout's Calvanex_* slots and exposes five
    /// Calvanex_Splash_* slots of its own for pages to fill.
    /// </summary>
    public class SplashMasterPage : CalvanexViewMasterPage {
        
        /// <summary>
        /// Each of the five placeholder fields stays null until its
        /// __BuildControl_Calvanex_Splash_* method runs, and that happens only when Layout.master
        /// instantiates the outer slot that wraps it; code that reads them earlier gets null.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Splash_Head;
        
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Splash_Js;
        
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Splash_Css;
        
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Splash_Sidebar;
        
        /// <summary>
        /// Filled by __BuildControl_Calvanex_Splash_Content and placed into the outer
        /// Calvanex_Content slot.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Splash_Content;
        
        /// <summary>
        /// Static, so it is shared by every instance of this master; the constructor sets it on
        /// first construction and no shown code clears it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handed to SetStringResourcePointer with offset 0 in FrameworkInitialize; because it is
        /// static, one value serves all instances.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Holds the template for the inner Head slot. It can be set through
        /// Template_Calvanex_Splash_Head, but __BuildControl_Calvanex_Splash_Head reassigns it from
        /// ContentTemplates whenever that collection is not null.
        /// </summary>
        private global::System.Web.UI.ITemplate @__Template_Calvanex_Splash_Head;

        private global::System.Web.UI.ITemplate @__Template_Calvanex_Splash_Js;
        
        private global::System.Web.UI.ITemplate @__Template_Calvanex_Splash_Css;
        
        private global::System.Web.UI.ITemplate @__Template_Calvanex_Splash_Sidebar;
        
        private global::System.Web.UI.ITemplate @__Template_Calvanex_Splash_Content;
        
        /// <summary>
        /// Backing store for AutoHandlers; because it is static, a value set through any instance
        /// is seen by all of them.
        /// </summary>
        private static int @__autoHandlers;
        
        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return SplashMasterPage.@__autoHandlers;
            }
            set {
                SplashMasterPage.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication serving the current request, read through Context.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Public access to the Head template; TemplateInstance.Single declares that the template
        /// is instantiated at most once. A value assigned here before the slot is built is
        /// overwritten whenever ContentTemplates is non-null, and becomes null if that collection
        /// has no Calvanex_Splash_Head entry.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Splash_Head {
            get {
                return this.@__Template_Calvanex_Splash_Head;
            }
            set {
                this.@__Template_Calvanex_Splash_Head = value;
            }
        }
        
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Splash_Js {
            get {
                return this.@__Template_Calvanex_Splash_Js;
            }
            set {
                this.@__Template_Calvanex_Splash_Js = value;
            }
        }
        
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Splash_Css {
            get {
                return this.@__Template_Calvanex_Splash_Css;
            }
            set {
                this.@__Template_Calvanex_Splash_Css = value;
            }
        }
        
        /// <summary>
        /// Same rules as the Head template property; the Sidebar slot is built only when
        /// Layout.master instantiates Calvanex_Sidebar.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Splash_Sidebar {
            get {
                return this.@__Template_Calvanex_Splash_Sidebar;
            }
            set {
                this.@__Template_Calvanex_Splash_Sidebar = value;
            }
        }
        
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Splash_Content {
            get {
                return this.@__Template_Calvanex_Splash_Content;
            }
            set {
                this.@__Template_Calvanex_Splash_Content = value;
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile; if the profile object is not of that type,
        /// reading this property throws InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Sets the path this master is known by and registers the slot names on the new instance
        /// before FrameworkInitialize builds its tree.
        /// </summary>
        public SplashMasterPage() {
            this.AppRelativeVirtualPath = "~/Views/Shared/Splash.master";
            // The flag is static, so only the first instance created takes this branch, and
            // nothing else happens inside it.
            if ((SplashMasterPage.@__initialized == false)) {
                SplashMasterPage.@__initialized = true;
            }
            global::System.Collections.IList contentPlaceHolders = this.ContentPlaceHolders;
            // Entries are the lowercase forms of the IDs set in the
            // __BuildControl_Calvanex_Splash_* methods. Adding a slot means adding an entry here
            // together with a matching placeholder, field and template property.
            contentPlaceHolders.Add("calvanex_splash_head");
            contentPlaceHolders.Add("calvanex_splash_js");
            contentPlaceHolders.Add("calvanex_splash_css");
            contentPlaceHolders.Add("calvanex_splash_sidebar");
            contentPlaceHolders.Add("calvanex_splash_content");
        }
        
        /// <summary>
        /// Only registers work: each CompiledTemplateBuilder wraps a bctrl method that is not
        /// called here but when Layout.master instantiates the named slot. As a result, the
        /// ContentTemplates lookups inside those methods run at that later point rather than during
        /// FrameworkInitialize.
        /// </summary>
        private void __BuildControlTree(SplashMasterPage __ctrl) {
            // Makes this master nest inside Layout.master; the string keys passed to
            // AddContentTemplate below name slots of that layout.
            __ctrl.MasterPageFile = "~/Views/Shared/Layout.master";
            this.AddContentTemplate("Calvanex_Head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_1)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The whitespace literals between the content registrations go straight into this
            // master's own control collection, not into any slot.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
            this.AddContentTemplate("Calvanex_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_2)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_3)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Sidebar", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_4)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // The outer Calvanex_Navigation slot receives only the whitespace from
            // __BuildControl__bctrl_5 and has no inner placeholder. Pages using this master
            // therefore cannot put anything there, and any default content the layout gives that
            // slot is replaced.
            this.AddContentTemplate("Calvanex_Navigation", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_5)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_6)));
        }
        
        /// <summary>
        /// Runs when the outer Calvanex_Head slot is instantiated, with that slot's container as
        /// __ctrl. The inner placeholder must be built before it is added, because
        /// __BuildControl_Calvanex_Splash_Head is what assigns the Calvanex_Splash_Head field; its
        /// return value is ignored and the field is used instead.
        /// </summary>
        private void __BuildControl__bctrl_1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
            this.@__BuildControl_Calvanex_Splash_Head();
            __parser.AddParsedSubObject(this.Calvanex_Splash_Head);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
        }
        
        /// <summary>
        /// Creates the inner Head placeholder and fills it. If ContentTemplates is null, the
        /// template from the property is used; otherwise the entry under Calvanex_Splash_Head
        /// replaces it. If the result is null, the placeholder is returned empty.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Splash_Head() {

            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Splash_Head = @__ctrl;
            // Ties the placeholder to this master as its owning template control before any
            // content is instantiated into it.
            @__ctrl.TemplateControl = this;

            // This ID is the ContentTemplates key used next and, lowercased, the constructor's
            // entry; the three must stay in step.
            @__ctrl.ID = "Calvanex_Splash_Head";
            if (ContentTemplates != null) {
                this.@__Template_Calvanex_Splash_Head = ((global::System.Web.UI.ITemplate)(ContentTemplates["Calvanex_Splash_Head"]));
            }
            if (this.@__Template_Calvanex_Splash_Head != null) {
                // InstantiateIn adds the template's controls as children of the new placeholder,
                // which has not yet been added to the outer slot at this point.
                this.@__Template_Calvanex_Splash_Head.InstantiateIn(@__ctrl);
            }
           

            return @__ctrl;
        }
        
        /// <summary>
        /// Same sequence for the outer Calvanex_Js slot: build Calvanex_Splash_Js, then add it
        /// between whitespace literals.
        /// </summary>
        private void __BuildControl__bctrl_2(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\t"));
            this.@__BuildControl_Calvanex_Splash_Js();
            __parser.AddParsedSubObject(this.Calvanex_Splash_Js);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\t\n"));
        }
        
        /// <summary>
        /// Js variant of the placeholder builder; the same null rules apply, keyed by
        /// Calvanex_Splash_Js.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Splash_Js() {

            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Splash_Js = @__ctrl;
            @__ctrl.TemplateControl = this;

            @__ctrl.ID = "Calvanex_Splash_Js";
            if (ContentTemplates != null) {
                this.@__Template_Calvanex_Splash_Js = ((global::System.Web.UI.ITemplate)(ContentTemplates["Calvanex_Splash_Js"]));
            }
            if (this.@__Template_Calvanex_Splash_Js != null) {
                this.@__Template_Calvanex_Splash_Js.InstantiateIn(@__ctrl);
            }
           

            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the outer Calvanex_Css slot with the inner Calvanex_Splash_Css placeholder, built
        /// first so the field is set.
        /// </summary>
        private void __BuildControl__bctrl_3(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
            this.@__BuildControl_Calvanex_Splash_Css();
            __parser.AddParsedSubObject(this.Calvanex_Splash_Css);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\t\n"));
        }
        
        /// <summary>
        /// Css variant; a page with no Calvanex_Splash_Css content leaves this placeholder empty,
        /// but it is still added to the slot.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Splash_Css() {

            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Splash_Css = @__ctrl;
            @__ctrl.TemplateControl = this;

            @__ctrl.ID = "Calvanex_Splash_Css";
            if (ContentTemplates != null) {
                this.@__Template_Calvanex_Splash_Css = ((global::System.Web.UI.ITemplate)(ContentTemplates["Calvanex_Splash_Css"]));
            }
            if (this.@__Template_Calvanex_Splash_Css != null) {
                this.@__Template_Calvanex_Splash_Css.InstantiateIn(@__ctrl);
            }
           

            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the outer Calvanex_Sidebar slot with Calvanex_Splash_Sidebar, in the same
        /// build-then-add order.
        /// </summary>
        private void __BuildControl__bctrl_4(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
            this.@__BuildControl_Calvanex_Splash_Sidebar();
            __parser.AddParsedSubObject(this.Calvanex_Splash_Sidebar);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
        }
        
        /// <summary>
        /// Sidebar variant of the placeholder builder, keyed by Calvanex_Splash_Sidebar.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Splash_Sidebar() {

            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Splash_Sidebar = @__ctrl;
            @__ctrl.TemplateControl = this;

            @__ctrl.ID = "Calvanex_Splash_Sidebar";
            if (ContentTemplates != null) {
                this.@__Template_Calvanex_Splash_Sidebar = ((global::System.Web.UI.ITemplate)(ContentTemplates["Calvanex_Splash_Sidebar"]));
            }
            if (this.@__Template_Calvanex_Splash_Sidebar != null) {
                this.@__Template_Calvanex_Splash_Sidebar.InstantiateIn(@__ctrl);
            }
           

            return @__ctrl;
        }
        
        /// <summary>
        /// Unlike the other bctrl methods, this one builds no placeholder; the navigation slot gets
        /// a single whitespace literal.
        /// </summary>
        private void __BuildControl__bctrl_5(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        }
        
        /// <summary>
        /// Same pattern for the main content slot, which fills the outer layout's Calvanex_Content.
        /// </summary>
        private void __BuildControl__bctrl_6(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\t\n\t"));
            // Built before it is added, as in the other slots, so Calvanex_Splash_Content is set
            // when the next line reads it.
            this.@__BuildControl_Calvanex_Splash_Content();
            __parser.AddParsedSubObject(this.Calvanex_Splash_Content);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Reads ContentTemplates under Calvanex_Splash_Content; this is where a content page's
        /// Calvanex_Splash_Content markup ends up.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Splash_Content() {

            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Splash_Content = @__ctrl;
            @__ctrl.TemplateControl = this;

            @__ctrl.ID = "Calvanex_Splash_Content";
            if (ContentTemplates != null) {
                this.@__Template_Calvanex_Splash_Content = ((global::System.Web.UI.ITemplate)(ContentTemplates["Calvanex_Splash_Content"]));
            }
            if (this.@__Template_Calvanex_Splash_Content != null) {
                this.@__Template_Calvanex_Splash_Content.InstantiateIn(@__ctrl);
            }
           

            return @__ctrl;
        }
        
        /// <summary>
        /// Base initialisation runs first, then the string resource pointer is set, and only then
        /// is the tree built. This way the literals and template registrations exist before the
        /// rest of the lifecycle.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(SplashMasterPage.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
