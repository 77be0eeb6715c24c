/*
 * Lays out the profile section as a master page that itself sits inside Admin.master: it fills the
 * five admin regions and exposes four regions of its own for profile views. Building starts in
 * FrameworkInitialize and goes to __BuildControlTree, which registers one template per admin
 * region. When the admin master instantiates one of those templates, its builder creates the
 * matching nested ContentPlaceHolder and fills it from the template a profile view supplied under
 * the same ID. The head region also sets the page title while rendering, and the sidebar writes
 * navigation directly instead of holding a placeholder. The protected placeholder fields are
 * assigned only inside those builders, so they stay null until the admin master instantiates the
 * templates.
 */
namespace Calvanex.Profile.Views.Shared {
    public class ProfileMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage {
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        /// <summary>
        /// Adds lower-case forms of the four placeholder IDs, one for each region built below. The
        /// builder methods use the mixed-case IDs, so both spellings must be kept in step when a
        /// region is renamed or added.
        /// </summary>
        public ProfileMasterPage() {
            base.AppRelativeVirtualPath = "~/Views/Shared/Profile.master";
            if (!__initialized) {
                __initialized = true;
            }
            System.Collections.IList __contentPlaceHolders = base.ContentPlaceHolders;
            __contentPlaceHolders.Add((object)"calvanex_profile_head");
            __contentPlaceHolders.Add((object)"calvanex_profile_js");
            __contentPlaceHolders.Add((object)"calvanex_profile_css");
            __contentPlaceHolders.Add((object)"calvanex_profile_content");
        }
        
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Each Template_ property reads and writes the same private field that its placeholder
        /// builder writes. When ContentTemplates is not null, the builder's lookup replaces
        /// whatever was assigned here, so a template set through this property is used only when
        /// ContentTemplates is null.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Profile_Head {
            get {
                return __Template_Calvanex_Profile_Head;
            }
            set {
                __Template_Calvanex_Profile_Head = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Profile_Js {
            get {
                return __Template_Calvanex_Profile_Js;
            }
            set {
                __Template_Calvanex_Profile_Js = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Profile_Css {
            get {
                return __Template_Calvanex_Profile_Css;
            }
            set {
                __Template_Calvanex_Profile_Css = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Profile_Content {
            get {
                return __Template_Calvanex_Profile_Content;
            }
            set {
                __Template_Calvanex_Profile_Content = value;
            }
        }
        
        /// <summary>
        /// This is a direct cast of Context.Profile, so a profile object of any other type throws
        /// InvalidCastException when the property is read.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void __BuildControlTree(Calvanex.Profile.Views.Shared.ProfileMasterPage __ctrl) {
            // MasterPageFile is assigned during FrameworkInitialize, ahead of the page lifecycle
            // stages. The names passed to AddContentTemplate below are the keys that
            // Admin.master's regions look up, in the same way this master's own placeholders look
            // up the Calvanex_Profile_ keys.
            __ctrl.MasterPageFile = "~/Views/Shared/Admin.master";
            this.AddContentTemplate("Calvanex_Admin_Head", ((System.Web.UI.ITemplate)(new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_12)))));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // These whitespace literals become parsed children of this master itself, not of any
            // region.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Js", ((System.Web.UI.ITemplate)(new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_13)))));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Css", ((System.Web.UI.ITemplate)(new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_14)))));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Sidebar", ((System.Web.UI.ITemplate)(new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_15)))));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Content", ((System.Web.UI.ITemplate)(new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_16)))));
        }
        
        /// <summary>
        /// The title is assigned during rendering, before the nested head content is written.
        /// Anything in Calvanex_Profile_Head that reads or sets Page.Title therefore runs after this
        /// value is in place.
        /// </summary>
        private void __Render__bctrl_12(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            this.Page.Title = Calvanex.I18N.Calvanex.Profile.Profiles;
            // Controls[0] is the placeholder because __BuildControl__bctrl_12 adds it as the only
            // parsed child. Adding a literal before it there would shift this index and render the
            // wrong control.
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n");
        }
        
        /// <summary>
        /// Builds the head region without the surrounding literals the other regions add, because
        /// the render delegate writes that whitespace itself. Once the delegate is set, the control
        /// renders through __Render__bctrl_12 instead of rendering its children in order.
        /// </summary>
        private void __BuildControl__bctrl_12(System.Web.UI.Control __ctrl) {
            this.__BuildControl_Calvanex_Profile_Head();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.Calvanex_Profile_Head);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_12));
        }
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Profile_Head;
        
        private System.Web.UI.ITemplate __Template_Calvanex_Profile_Head;
        
        /// <summary>
        /// Creates the head placeholder and stores it in the protected field before filling it; the
        /// caller reads that field and ignores the return value. The template is looked up by the
        /// placeholder ID. If the lookup yields null, the placeholder stays empty and renders
        /// nothing.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Profile_Head() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Profile_Head = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Profile_Head";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Profile_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Profile_Head"]));
            }
            if ((this.__Template_Calvanex_Profile_Head != null)) {
                this.__Template_Calvanex_Profile_Head.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// The Js region holds a literal, the placeholder, then a literal, with no render delegate,
        /// so the three render in the order they were added.
        /// </summary>
        private void __BuildControl__bctrl_13(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Calvanex_Profile_Js();
            __parser.AddParsedSubObject(this.Calvanex_Profile_Js);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Profile_Js;
        
        private System.Web.UI.ITemplate __Template_Calvanex_Profile_Js;
        
        /// <summary>
        /// Follows the same steps as the head builder, using the Calvanex_Profile_Js key for both
        /// the ID and the template lookup.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Profile_Js() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Profile_Js = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Profile_Js";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Profile_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Profile_Js"]));
            }
            if ((this.__Template_Calvanex_Profile_Js != null)) {
                this.__Template_Calvanex_Profile_Js.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// The Css region follows the same literal, placeholder, literal layout as the Js region.
        /// </summary>
        private void __BuildControl__bctrl_14(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Calvanex_Profile_Css();
            __parser.AddParsedSubObject(this.Calvanex_Profile_Css);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Profile_Css;
        
        private System.Web.UI.ITemplate __Template_Calvanex_Profile_Css;
        
        /// <summary>
        /// Follows the same steps as the head builder, using the Calvanex_Profile_Css key.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Profile_Css() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Profile_Css = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Profile_Css";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Profile_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Profile_Css"]));
            }
            if ((this.__Template_Calvanex_Profile_Css != null)) {
                this.__Template_Calvanex_Profile_Css.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// All sidebar output comes from this delegate. It writes indentation, then calls
        /// RenderSubNavigation with Platform and a fixed navigation path, and writes no trailing
        /// newline.
        /// </summary>
        private void __Render__bctrl_15(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
              Calvanex.UI.Helpers.PlatformExtensions.RenderSubNavigation((Calvanex.Core.Mvc.PlatformHelper)Platform, "/admin/layout/navigation");
        }
        
        /// <summary>
        /// The sidebar template adds no child controls, so setting the delegate is its whole build
        /// step. No profile view content reaches the sidebar.
        /// </summary>
        private void __BuildControl__bctrl_15(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_15));
        }
        
        /// <summary>
        /// The content region uses the same literal, placeholder, literal layout and renders its
        /// children in order.
        /// </summary>
        private void __BuildControl__bctrl_16(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Calvanex_Profile_Content();
            __parser.AddParsedSubObject(this.Calvanex_Profile_Content);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Profile_Content;
        
        private System.Web.UI.ITemplate __Template_Calvanex_Profile_Content;
        
        /// <summary>
        /// Follows the same steps as the head builder, using the Calvanex_Profile_Content key.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Profile_Content() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Profile_Content = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Profile_Content";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Profile_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Profile_Content"]));
            }
            if ((this.__Template_Calvanex_Profile_Content != null)) {
                this.__Template_Calvanex_Profile_Content.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Base initialization runs first, then the string resource pointer is set at offset 0, and
        /// only then is the control tree built.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
