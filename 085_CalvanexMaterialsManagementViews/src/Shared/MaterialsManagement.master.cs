/*
 * Builds a master page that nests inside ~/Views/Shared/Admin.master and gives child views four
 * content placeholders: head, js, css and content. The constructor registers the four placeholder
 * names. FrameworkInitialize then runs __BuildControlTree, which sets the parent master and
 * registers one template builder for each of the five Admin regions. When a region is
 * instantiated, its builder creates the matching ContentPlaceHolder, looks up the child view's
 * template in ContentTemplates by the placeholder ID and instantiates it inside. The head region
 * writes a localized title before its placeholder, and the sidebar region renders sub-navigation
 * in place of a placeholder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Caching;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Calvanex.UI.Helpers;


namespace Calvanex.MaterialsManagement.Views.Shared {
    /// <summary>
    /// MaterialsManagementMasterPage
    /// </summary>
    public  class MaterialsManagementMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage {
        
        /// <summary>
        /// Static flag that only the constructor reads and sets; it becomes true when the first
        /// instance is built.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize with offset 0; nothing in this
        /// class assigns it.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// every instance of this master.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Calvanex_MaterialsManagement_Head control.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_MaterialsManagement_Head;
        
        /// <summary>
        /// Child view's template for the head placeholder, filled in from ContentTemplates when the
        /// placeholder is built.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_Calvanex_MaterialsManagement_Head;
        
        /// <summary>
        /// Calvanex_MaterialsManagement_Js control.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_MaterialsManagement_Js;
        
        /// <summary>
        /// Child view's template for the js placeholder, taken from ContentTemplates under the key
        /// Calvanex_MaterialsManagement_Js.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_Calvanex_MaterialsManagement_Js;
        
        /// <summary>
        /// Calvanex_MaterialsManagement_Css control.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_MaterialsManagement_Css;
        
        /// <summary>
        /// Child view's template for the css placeholder, taken from ContentTemplates under the key
        /// Calvanex_MaterialsManagement_Css.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_Calvanex_MaterialsManagement_Css;
        
        /// <summary>
        /// Calvanex_MaterialsManagement_Content control.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_MaterialsManagement_Content;
        
        /// <summary>
        /// Child view's template for the main content placeholder, taken from ContentTemplates
        /// under the key Calvanex_MaterialsManagement_Content.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_Calvanex_MaterialsManagement_Content;
        
        /// <summary>
        /// Sets the virtual path and records the placeholders that child views may fill; the
        /// control tree itself is built later, in FrameworkInitialize.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public  MaterialsManagementMasterPage() {
            // Ties the instance to its .master markup path, which is how ASP.NET resolves and
            // identifies this master.
            this.AppRelativeVirtualPath = "~/Views/Shared/MaterialsManagement.master";
            if ((global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementMasterPage.__initialized == false)) {
				global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementMasterPage.__initialized = true;
            }
            // The names are added in lowercase; a child view's Content control must name one of
            // these four placeholders to supply markup for it.
            global::System.Collections.IList __contentPlaceHolders = this.ContentPlaceHolders;
            __contentPlaceHolders.Add("calvanex_materialsmanagement_head");
            __contentPlaceHolders.Add("calvanex_materialsmanagement_js");
            __contentPlaceHolders.Add("calvanex_materialsmanagement_css");
            __contentPlaceHolders.Add("calvanex_materialsmanagement_content");
        }
        
		/// <summary>
		/// Controls the bindings applied automatically at the start of the control's lifetime.
		/// </summary>
		[global::System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                // Reads the shared static value rather than a per-instance one.
                return global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementMasterPage.__autoHandlers;
            }
            set {
                global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementMasterPage.__autoHandlers = value;
            }
        }

        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                // Casts the current HttpContext's application object; it is evaluated on each
                // access and needs a live Context.
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Template_Calvanex_MaterialsManagement_Head property.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_MaterialsManagement_Head {
            get {
                // Returns whatever the placeholder builder last stored; before the placeholder is
                // built it holds only a value assigned through the setter.
                return this.__Template_Calvanex_MaterialsManagement_Head;
            }
            set {
                // A value set here survives only when ContentTemplates is null; otherwise the
                // placeholder builder overwrites it with the ContentTemplates entry, which is null
                // if the child view has no matching Content.
                this.__Template_Calvanex_MaterialsManagement_Head = value;
            }
        }
        
        /// <summary>
        /// Template_Calvanex_MaterialsManagement_Js property.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_MaterialsManagement_Js {
            get {
                // Same pattern as the head template: this is overwritten from ContentTemplates
                // when the js placeholder is built.
                return this.__Template_Calvanex_MaterialsManagement_Js;
            }
            set {
                this.__Template_Calvanex_MaterialsManagement_Js = value;
            }
        }
        
        /// <summary>
        /// Template_Calvanex_MaterialsManagement_Css property.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_MaterialsManagement_Css {
            get {
                // Same pattern as the head template: this is overwritten from ContentTemplates
                // when the css placeholder is built.
                return this.__Template_Calvanex_MaterialsManagement_Css;
            }
            set {
                this.__Template_Calvanex_MaterialsManagement_Css = value;
            }
        }
        
        /// <summary>
        /// Template_Calvanex_MaterialsManagement_Content property.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_MaterialsManagement_Content {
            get {
                // Same pattern as the head template: this is overwritten from ContentTemplates
                // when the content placeholder is built.
                return this.__Template_Calvanex_MaterialsManagement_Content;
            }
            set {
                this.__Template_Calvanex_MaterialsManagement_Content = value;
            }
        }

        /// <summary>
        /// Profile property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the context's profile is not a
                // DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Initialize the control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementMasterPage __ctrl) {
            // Makes this master a child of Admin.master, so its output appears only through the
            // Admin regions registered below.
            __ctrl.MasterPageFile = "~/Views/Shared/Admin.master";
            // Each AddContentTemplate pairs an Admin region ID with a builder method; the builder
            // runs only when the Admin master instantiates that region.
            this.AddContentTemplate("Calvanex_Admin_Head", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_12));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // Whitespace literals go straight into this master's own control collection between
            // the content registrations; they carry no markup.
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Js", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_13));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Css", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_14));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            // The sidebar region gets no placeholder, so child views cannot replace the
            // sub-navigation it renders.
            this.AddContentTemplate("Calvanex_Admin_Sidebar", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_15));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            // The main Admin content region wraps this master's content placeholder, where child
            // views put their page body.
            this.AddContentTemplate("Calvanex_Admin_Content", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_16));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\t"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __Render__bctrl_12(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
// Render delegate for the head region: writes a title element with the localized material title,
// then the head placeholder.
__output.Write("\n\t<title>");
            
            #line 16 "..\..\Views\Shared\MaterialsManagement.master"
__output.Write(Calvanex.I18N.Calvanex.MaterialsManagement.MaterialTitle);
            
            #line default
            #line hidden
 __output.Write("</title>\t\t\t\n\t");
 // Controls[0] is the head ContentPlaceHolder that __BuildControl__bctrl_12 adds as the
 // container's only child. The render delegate replaces normal child rendering, so without this
 // explicit call the child view's head markup would not be written.
 parameterContainer.Controls[0].RenderControl(__output); __output.Write("\t\n");

        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__bctrl_12(global::System.Web.UI.Control __ctrl) {
            // Builds the placeholder and assigns the Calvanex_MaterialsManagement_Head field; the
            // next line adds that field, so this call must come first.
            this.__BuildControl_Calvanex_MaterialsManagement_Head();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(Calvanex_MaterialsManagement_Head);
            // Installs the title-writing render method on the region container.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_12));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_MaterialsManagement_Head() {
            // Each placeholder builder follows the same steps: create the ContentPlaceHolder,
            // store it in its field, set TemplateControl and ID, fetch the child view's template
            // by that exact ID, and instantiate it inside. If the child view has no matching
            // Content, the placeholder stays empty.
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_MaterialsManagement_Head = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_MaterialsManagement_Head";
            // ContentTemplates is null when no child view has supplied content; the stored
            // template is then left as it is.
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_MaterialsManagement_Head = ((global::System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_MaterialsManagement_Head"))]));
            }
            if ((this.__Template_Calvanex_MaterialsManagement_Head != null)) {
                // InstantiateIn adds the child view's controls as children of this placeholder.
                this.__Template_Calvanex_MaterialsManagement_Head.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__bctrl_13(global::System.Web.UI.Control __ctrl) {
            // The js region has no render delegate, so its children render in the order added
            // here: whitespace, placeholder, whitespace.
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\t"));
            this.__BuildControl_Calvanex_MaterialsManagement_Js();
            __parser.AddParsedSubObject(Calvanex_MaterialsManagement_Js);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\t\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_MaterialsManagement_Js() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_MaterialsManagement_Js = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_MaterialsManagement_Js";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_MaterialsManagement_Js = ((global::System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_MaterialsManagement_Js"))]));
            }
            if ((this.__Template_Calvanex_MaterialsManagement_Js != null)) {
                this.__Template_Calvanex_MaterialsManagement_Js.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__bctrl_14(global::System.Web.UI.Control __ctrl) {
            // The css region has the same shape as the js region: whitespace literals around the
            // css placeholder, rendered in order.
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
            this.__BuildControl_Calvanex_MaterialsManagement_Css();
            __parser.AddParsedSubObject(Calvanex_MaterialsManagement_Css);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\t\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_MaterialsManagement_Css() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_MaterialsManagement_Css = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_MaterialsManagement_Css";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_MaterialsManagement_Css = ((global::System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_MaterialsManagement_Css"))]));
            }
            if ((this.__Template_Calvanex_MaterialsManagement_Css != null)) {
                this.__Template_Calvanex_MaterialsManagement_Css.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __Render__bctrl_15(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
// Render delegate for the sidebar region: writes a newline and tab, then asks the platform helper
// to render sub-navigation for a fixed admin path.
__output.Write("\n\t");

	// base.Platform is cast to PlatformHelper<object> and then to PlatformHelper; either cast
	// throws if Platform has a different type.
	Calvanex.UI.Helpers.PlatformExtensions.RenderSubNavigation((Calvanex.Core.Mvc.PlatformHelper)((Calvanex.Core.Mvc.PlatformHelper<object>)(base.Platform)), "/admin/layout/navigation");

            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__bctrl_15(global::System.Web.UI.Control __ctrl) {
            // The sidebar container gets only a render delegate and no child controls.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_15));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__bctrl_16(global::System.Web.UI.Control __ctrl) {
            // The content region, like the js region, renders in order: whitespace, the content
            // placeholder, whitespace.
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\t\n\t"));
            this.__BuildControl_Calvanex_MaterialsManagement_Content();
            __parser.AddParsedSubObject(Calvanex_MaterialsManagement_Content);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\t\n"));

        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_MaterialsManagement_Content() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_MaterialsManagement_Content = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_MaterialsManagement_Content";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_MaterialsManagement_Content = ((global::System.Web.UI.ITemplate)(this.ContentTemplates[((object)("Calvanex_MaterialsManagement_Content"))]));
            }
            if ((this.__Template_Calvanex_MaterialsManagement_Content != null)) {
                this.__Template_Calvanex_MaterialsManagement_Content.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected override void FrameworkInitialize() {
			// The base initialization runs first; after it, the string resource pointer is set and
			// the control tree is built.
			base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementMasterPage.__stringResource, 0);
            // Passes this master as the control to build, so MasterPageFile and the literals land
            // on this instance.
            this.__BuildControlTree(this);
        }
    }
}
