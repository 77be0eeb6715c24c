/*
 * Builds the competition page layout as a master page nested inside Popup.master. The constructor
 * lists six placeholder names that competition pages may fill. FrameworkInitialize then sets the
 * outer master and hands it four content templates, whose build methods run only when Popup.master
 * instantiates them. Each build method creates a ContentPlaceHolder, stores it in a protected
 * field, and fills it from the child page's ContentTemplates entry keyed by that placeholder's ID.
 * The Css and Body containers replace normal child rendering with render methods that write markup
 * around their children by index, so those indexes depend on the order in which the children were
 * added.
 */
namespace Calvanex.Competition.Views.Shared {
    using Calvanex.UI.Helpers;
    
    /// <summary>
    /// Nested layout: this page is itself a content page of Popup.master and fills its
    /// Calvanex_Head, Calvanex_Js, Calvanex_Css and Calvanex_Body slots. In turn it offers six
    /// placeholders to competition pages.
    /// </summary>
    public class CompetitionBaseMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage {
        private static bool @__initialized;

        /// <summary>
        /// Static and shared by every instance; FrameworkInitialize passes it to
        /// SetStringResourcePointer with offset 0.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// every instance of this class.
        /// </summary>
        private static int @__autoHandlers;

        /// <summary>
        /// Assigned by the Head build method; stays null until Popup.master instantiates the
        /// Calvanex_Head template.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_CompetitionBase_Head;

        /// <summary>
        /// Holds the child page's Head template once the build method has looked it up; null when
        /// the child supplies none.
        /// </summary>
        private global::System.Web.UI.ITemplate @__Template_Calvanex_CompetitionBase_Head;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_CompetitionBase_Js;

        private global::System.Web.UI.ITemplate @__Template_Calvanex_CompetitionBase_Js;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_CompetitionBase_Css;

        private global::System.Web.UI.ITemplate @__Template_Calvanex_CompetitionBase_Css;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_CompetitionBase_Top;

        private global::System.Web.UI.ITemplate @__Template_Calvanex_CompetitionBase_Top;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_CompetitionBase_Content;

        private global::System.Web.UI.ITemplate @__Template_Calvanex_CompetitionBase_Content;

        /// <summary>
        /// Inner placeholder that shares its name with the Popup.master slot it is rendered into;
        /// see its build method for what that means for content pages.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Body;

        private global::System.Web.UI.ITemplate @__Template_Calvanex_Body;
        
        public CompetitionBaseMasterPage() {
            this.AppRelativeVirtualPath = "~/Views/Shared/CompetitionBase.master";
            if ((global::Calvanex.Competition.Views.Shared.CompetitionBaseMasterPage.@__initialized == false)) {
                global::Calvanex.Competition.Views.Shared.CompetitionBaseMasterPage.@__initialized = true;
            }
            // The list holds the lowercase forms of the six placeholder IDs set in the build
            // methods below, so adding or renaming a placeholder means changing both places.
            System.Collections.IList __contentPlaceHolders = this.ContentPlaceHolders;
            __contentPlaceHolders.Add("calvanex_competitionbase_head");
            __contentPlaceHolders.Add("calvanex_competitionbase_js");
            __contentPlaceHolders.Add("calvanex_competitionbase_css");
            __contentPlaceHolders.Add("calvanex_competitionbase_top");
            __contentPlaceHolders.Add("calvanex_competitionbase_content");
            __contentPlaceHolders.Add("calvanex_body");
        }

        /// <summary>
        /// Both accessors use the static field, not the base implementation.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Competition.Views.Shared.CompetitionBaseMasterPage.@__autoHandlers;
            }
            set {
                global::Calvanex.Competition.Views.Shared.CompetitionBaseMasterPage.@__autoHandlers = value;
            }
        }

        /// <summary>
        /// Read through Context, so it needs a current HttpContext.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// The Head build method overwrites the backing field from ContentTemplates whenever that
        /// dictionary is non-null. It does so even with null when the child has no Head entry, so a
        /// template set here survives only when ContentTemplates is null. The other five template
        /// properties follow the same rule.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_CompetitionBase_Head {
            get {
                return this.@__Template_Calvanex_CompetitionBase_Head;
            }
            set {
                this.@__Template_Calvanex_CompetitionBase_Head = value;
            }
        }

        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_CompetitionBase_Js {
            get {
                return this.@__Template_Calvanex_CompetitionBase_Js;
            }
            set {
                this.@__Template_Calvanex_CompetitionBase_Js = value;
            }
        }

        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_CompetitionBase_Css {
            get {
                return this.@__Template_Calvanex_CompetitionBase_Css;
            }
            set {
                this.@__Template_Calvanex_CompetitionBase_Css = value;
            }
        }

        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_CompetitionBase_Top {
            get {
                return this.@__Template_Calvanex_CompetitionBase_Top;
            }
            set {
                this.@__Template_Calvanex_CompetitionBase_Top = value;
            }
        }

        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_CompetitionBase_Content {
            get {
                return this.@__Template_Calvanex_CompetitionBase_Content;
            }
            set {
                this.@__Template_Calvanex_CompetitionBase_Content = value;
            }
        }

        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Body {
            get {
                return this.@__Template_Calvanex_Body;
            }
            set {
                this.@__Template_Calvanex_Body = value;
            }
        }

        /// <summary>
        /// Needs a current HttpContext and throws InvalidCastException if the current profile is
        /// not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void @__BuildControlTree(global::Calvanex.Competition.Views.Shared.CompetitionBaseMasterPage @__ctrl) {
            // Set before the content templates are added; each of the four keys below must name a
            // placeholder of Popup.master.
            @__ctrl.MasterPageFile = "~/Views/Shared/Popup.master";
            
            // Only a builder that wraps the build method is registered here; the Head placeholder
            // and its field are created later, when the outer master instantiates this template.
            base.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_40)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // These whitespace literals go into this page's own control collection, not into any
            // of the four slots.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
            base.AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_41)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            base.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_42)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // Top, Content and Body all end up inside the outer Calvanex_Body slot. The outer
            // master has no separate slot for them.
            base.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_43)));
        }

        private void @__BuildControl__bctrl_40(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
            // The return value is dropped; the next line relies on the build method having already
            // stored the new placeholder in the Calvanex_CompetitionBase_Head field.
            this.@__BuildControl_Calvanex_CompetitionBase_Head();
            
            @__parser.AddParsedSubObject(this.Calvanex_CompetitionBase_Head);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
        }
        
        /// <summary>
        /// Creates the Head placeholder, publishes it through the field, then fills it from the
        /// child page's template keyed by the exact ID "Calvanex_CompetitionBase_Head". When the
        /// child page has no such entry, the lookup yields null and the placeholder is left empty,
        /// rendering nothing.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_CompetitionBase_Head() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_CompetitionBase_Head = @__ctrl;
            // Ties the placeholder to this master as its template control.
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "Calvanex_CompetitionBase_Head";
            // With a null dictionary, the template field keeps whatever value was last assigned
            // through the property.
            if ((this.ContentTemplates != null)) {
                this.@__Template_Calvanex_CompetitionBase_Head = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_CompetitionBase_Head"]));
            }
            
            // InstantiateIn adds the template's controls as children of the placeholder; without a
            // template the placeholder stays childless.
            if ((this.@__Template_Calvanex_CompetitionBase_Head != null)) {
                this.@__Template_Calvanex_CompetitionBase_Head.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the outer Calvanex_Js slot the same way as the Head slot: whitespace, then the
        /// competition Js placeholder, then whitespace.
        /// </summary>
        private void @__BuildControl__bctrl_41(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\t"));
            this.@__BuildControl_Calvanex_CompetitionBase_Js();
            
            @__parser.AddParsedSubObject(this.Calvanex_CompetitionBase_Js);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\t\n"));
        }
        
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_CompetitionBase_Js() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_CompetitionBase_Js = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "Calvanex_CompetitionBase_Js";
            if ((this.ContentTemplates != null)) {
                this.@__Template_Calvanex_CompetitionBase_Js = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_CompetitionBase_Js"]));
            }
            
            if ((this.@__Template_Calvanex_CompetitionBase_Js != null)) {
                this.@__Template_Calvanex_CompetitionBase_Js.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Render method for the Css container, installed by its build method in place of default
        /// child rendering. RenderExtensions gets the Platform and an extension path but not
        /// __output, so only the two whitespace writes and the placeholder go through this writer.
        /// </summary>
        private void @__Render__bctrl_42(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/competition/layout/css");
            // Index 0 is the Css placeholder, the only child the Css build method adds, so a
            // competition page's Calvanex_CompetitionBase_Css content is written here.
            parameterContainer.Controls[0].RenderControl(__output);
            
            __output.Write("    \n");
        }
        
        /// <summary>
        /// Builds the Css placeholder and adds it as the container's sole child. It then installs
        /// the render method, so the container's output comes from that method rather than from
        /// plain child rendering.
        /// </summary>
        private void @__BuildControl__bctrl_42(System.Web.UI.Control __ctrl) {
            this.@__BuildControl_Calvanex_CompetitionBase_Css();
            
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_CompetitionBase_Css);
            
            // Without this delegate the container would render only its child, and the extension
            // call would never run.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_42));
        }
        
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_CompetitionBase_Css() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_CompetitionBase_Css = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "Calvanex_CompetitionBase_Css";
            if ((this.ContentTemplates != null)) {
                this.@__Template_Calvanex_CompetitionBase_Css = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_CompetitionBase_Css"]));
            }
            
            if ((this.@__Template_Calvanex_CompetitionBase_Css != null)) {
                this.@__Template_Calvanex_CompetitionBase_Css.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the competition header: a logo link inside #competition-head followed by the Top
        /// placeholder, then the Content placeholder inside #competition-background-layer-two, then
        /// the Body placeholder after that div closes. Children are read by index, and the indexes
        /// match the add order in the Body build method: 0 is Top, 1 is Content, 2 is Body.
        /// </summary>
        private void @__Render__bctrl_43(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    <div id=\"competition-background-layer-two\">\n        <div id=\"competition-head\">\n            " +
                    "<a href=\"");
            // The link target comes from the route named "Default" with controller Splash, action
            // Index and an empty id.
            __output.Write(this.Url.RouteUrl("Default", new { Controller = "Splash",  Action = "Index", id = string.Empty}));
            
            __output.Write("\" class=\"competition-logo\">\n                <img src=\"");
            // Resolves the app-relative logo path against the application root.
            __output.Write(this.Url.Content("~/Content/Images/logo_comp.png"));
            
            __output.Write("\" />\n            </a>\n            ");
            
            // Top content renders inside the header block, after the logo link.
            parameterContainer.Controls[0].RenderControl(__output);
            
            __output.Write("\n        </div>\n        ");
            
            // Content renders below the header but still inside the background layer.
            parameterContainer.Controls[1].RenderControl(__output);
            
            __output.Write("        \n    </div>\n    ");
            
            // Body content renders after the background layer has closed.
            parameterContainer.Controls[2].RenderControl(__output);
            
            __output.Write("\n");
        }
        
        /// <summary>
        /// These three AddParsedSubObject calls fix the child indexes the render method reads;
        /// swapping them would move a competition page's content into another part of the layout.
        /// </summary>
        private void @__BuildControl__bctrl_43(System.Web.UI.Control __ctrl) {
            this.@__BuildControl_Calvanex_CompetitionBase_Top();
            
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_CompetitionBase_Top);
            
            this.@__BuildControl_Calvanex_CompetitionBase_Content();
            
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_CompetitionBase_Content);
            
            this.@__BuildControl_Calvanex_Body();
            
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Body);
            
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_43));
        }
        
        /// <summary>
        /// Same pattern as the Head build method, keyed by "Calvanex_CompetitionBase_Top".
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_CompetitionBase_Top() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_CompetitionBase_Top = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "Calvanex_CompetitionBase_Top";
            if ((this.ContentTemplates != null)) {
                this.@__Template_Calvanex_CompetitionBase_Top = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_CompetitionBase_Top"]));
            }
            
            if ((this.@__Template_Calvanex_CompetitionBase_Top != null)) {
                this.@__Template_Calvanex_CompetitionBase_Top.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Same pattern again, keyed by "Calvanex_CompetitionBase_Content"; this placeholder
        /// becomes child index 1 of the Body container.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_CompetitionBase_Content() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_CompetitionBase_Content = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "Calvanex_CompetitionBase_Content";
            if ((this.ContentTemplates != null)) {
                this.@__Template_Calvanex_CompetitionBase_Content = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_CompetitionBase_Content"]));
            }
            
            if ((this.@__Template_Calvanex_CompetitionBase_Content != null)) {
                this.@__Template_Calvanex_CompetitionBase_Content.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Uses the same ID as the outer slot it is rendered into. A competition page that supplies
        /// Calvanex_Body content therefore fills this inner placeholder, placed after the
        /// competition header block, rather than Popup.master's slot directly.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Body() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Body = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "Calvanex_Body";
            if ((this.ContentTemplates != null)) {
                this.@__Template_Calvanex_Body = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Body"]));
            }
            
            if ((this.@__Template_Calvanex_Body != null)) {
                this.@__Template_Calvanex_Body.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// The base initialization runs first, then the string resource pointer is set, then the
        /// control tree is built, which sets MasterPageFile and registers the content templates.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Competition.Views.Shared.CompetitionBaseMasterPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
