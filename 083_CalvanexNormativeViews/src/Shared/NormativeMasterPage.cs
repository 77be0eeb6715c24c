/*
 * Defines the Normative master page, which is itself nested in Admin.master. It fills five of
 * Admin.master's regions. Head sets the page title and hosts the Calvanex_Normative_Head
 * placeholder; Js, Css and Content each wrap the matching Normative placeholder; Sidebar renders
 * the admin sub-navigation. Each Normative placeholder is created when its Admin region is built.
 * At that point it looks up the content page's template of the same name in ContentTemplates and
 * instantiates it inside, so page content reaches the output through two levels of masters.
 */
namespace Calvanex.Normative.Views.Shared {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mvc.Ajax;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Linq.Expressions;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;
    
    
    public class NormativeMasterPage : CalvanexViewMasterPage {
        


        private static bool @__initialized;

        private static object @__stringResource;

        /// <summary>
        /// Each placeholder field is assigned only when its builder runs, so it stays null until
        /// Admin.master builds the region that contains it.
        /// </summary>
        protected ContentPlaceHolder Calvanex_Normative_Head;

        /// <summary>
        /// Each template field holds whatever its Template_ property was given, until the builder
        /// replaces it with the content page's template of that name.
        /// </summary>
        private ITemplate __Template_Calvanex_Normative_Head;

        protected ContentPlaceHolder Calvanex_Normative_Js;

        private ITemplate __Template_Calvanex_Normative_Js;

        protected ContentPlaceHolder Calvanex_Normative_Css;

        private ITemplate __Template_Calvanex_Normative_Css;

        protected ContentPlaceHolder Calvanex_Normative_Content;

        private ITemplate __Template_Calvanex_Normative_Content;

        private static int @__autoHandlers;
        
        public NormativeMasterPage() {
            this.AppRelativeVirtualPath = "~/Views/Shared/Normative.master";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
			// Declares the four placeholders that content pages can fill; a page's content regions
			// must target one of these.
			System.Collections.IList contentPlaceholders = this.ContentPlaceHolders;
			contentPlaceholders.Add("calvanex_normative_head");
			contentPlaceholders.Add("calvanex_normative_js");
			contentPlaceholders.Add("calvanex_normative_css");
			contentPlaceholders.Add("calvanex_normative_content");
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }

		#region Code Blocks

		protected System.Web.HttpApplication ApplicationInstance {
			get {
				return this.Context.ApplicationInstance;
			}
		}

		#endregion Code Blocks
		/// <summary>
		/// TemplateInstance.Single declares that the template is instantiated only once;
		/// TemplateContainer names MasterPage as the container type for data-binding inside it.
		/// </summary>
		[TemplateContainer(typeof(MasterPage))]
		[TemplateInstance(TemplateInstance.Single)]
		public virtual ITemplate Template_Calvanex_Normative_Head {
			get {
				return this.__Template_Calvanex_Normative_Head;
			}
			set {
				this.__Template_Calvanex_Normative_Head = value;
			}
		}

		[TemplateContainer(typeof(MasterPage))]
		[TemplateInstance(TemplateInstance.Single)]
		public virtual ITemplate Template_Calvanex_Normative_Js {
			get {
				return this.__Template_Calvanex_Normative_Js;
			}
			set {
				this.__Template_Calvanex_Normative_Js = value;
			}
		}

		[TemplateContainer(typeof(MasterPage))]
		[TemplateInstance(TemplateInstance.Single)]
		public virtual ITemplate Template_Calvanex_Normative_Css {
			get {
				return this.__Template_Calvanex_Normative_Css;
			}
			set {
				this.__Template_Calvanex_Normative_Css = value;
			}
		}

		[TemplateContainer(typeof(MasterPage))]
		[TemplateInstance(TemplateInstance.Single)]
		public virtual ITemplate Template_Calvanex_Normative_Content {
			get {
				return this.__Template_Calvanex_Normative_Content;
			}
			set {
				this.__Template_Calvanex_Normative_Content = value;
			}
		}

		protected new DefaultProfile Profile {
			get {
				return ((DefaultProfile)(base.Context.Profile));
			}
		}

        /// <summary>
        /// Setting MasterPageFile on itself makes this master nest in Admin.master. The templates
        /// are registered under Admin.master's placeholder names, not this page's own, and the
        /// literals reproduce the whitespace between the regions.
        /// </summary>
        private void @__BuildControlTree(NormativeMasterPage @__ctrl) {
            @__ctrl.MasterPageFile = "~/Views/Shared/Admin.master";
            this.AddContentTemplate("Calvanex_Admin_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_30)));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_31)));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_32)));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Sidebar", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_33)));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_34)));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// The title is set while the head region renders. Controls[0] is the
        /// Calvanex_Normative_Head placeholder, the only child __BuildControl__bctrl_30 adds, so
        /// the content page's head markup is written after this assignment.
        /// </summary>
        private void @__Render__bctrl_30(HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            Page.Title = Calvanex.I18N.Calvanex.Info.Title;
            parameterContainer.Controls[0].RenderControl(@__output);
            @__output.Write("\n");
        }

        /// <summary>
        /// A render delegate replaces the normal rendering of child controls. The placeholder
        /// therefore has to be added as a child and then rendered explicitly by __Render__bctrl_30.
        /// </summary>
        private void @__BuildControl__bctrl_30(System.Web.UI.Control @__ctrl) {
            this.@__BuildControl_Calvanex_Normative_Head();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(this.Calvanex_Normative_Head);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_30));
        }

        /// <summary>
        /// When ContentTemplates is null, the template field keeps any value set through the
        /// property. If it is still null the placeholder stays empty: Index.aspx supplies only Js
        /// and Content, so under it the Head and Css lookups return null and render nothing.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Normative_Head() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Normative_Head = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Normative_Head";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Normative_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Normative_Head"]));
            }
			if ((this.__Template_Calvanex_Normative_Head != null)) {
				this.__Template_Calvanex_Normative_Head.InstantiateIn(@__ctrl);
			}
            return @__ctrl;
        }

        /// <summary>
        /// No render delegate is set here, so the leading literal, the placeholder and the trailing
        /// literal are rendered in the order they were added.
        /// </summary>
        private void @__BuildControl__bctrl_31(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.@__BuildControl_Calvanex_Normative_Js();
            @__parser.AddParsedSubObject(this.Calvanex_Normative_Js);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Fills the Js placeholder the same way as the head one, so a page's script content, such
        /// as Index.aspx's modal and deleteProfession script, ends up in Admin.master's
        /// Calvanex_Admin_Js region.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Normative_Js() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Normative_Js = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Normative_Js";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Normative_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Normative_Js"]));
            }
			if ((this.__Template_Calvanex_Normative_Js != null)) {
				this.__Template_Calvanex_Normative_Js.InstantiateIn(@__ctrl);
			}
            return @__ctrl;
        }

        /// <summary>
        /// Built the same way as the Js region; under a page that supplies no Css content, only the
        /// two whitespace literals around an empty placeholder are written.
        /// </summary>
        private void @__BuildControl__bctrl_32(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.@__BuildControl_Calvanex_Normative_Css();
            @__parser.AddParsedSubObject(this.Calvanex_Normative_Css);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Normative_Css() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Normative_Css = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Normative_Css";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Normative_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Normative_Css"]));
            }
			if ((this.__Template_Calvanex_Normative_Css != null)) {
				this.__Template_Calvanex_Normative_Css.InstantiateIn(@__ctrl);
			}
            return @__ctrl;
        }

        /// <summary>
        /// The sidebar holds no placeholder, so content pages cannot change it; its content comes
        /// entirely from the sub-navigation rendered for the given path.
        /// </summary>
        private void @__Render__bctrl_33(HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            Platform.RenderSubNavigation("/admin/layout/navigation");
        }

        private void @__BuildControl__bctrl_33(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_33));
        }

        /// <summary>
        /// The main content region wraps Calvanex_Normative_Content, which is where Index.aspx's
        /// heading, edit dialog and table are instantiated.
        /// </summary>
        private void @__BuildControl__bctrl_34(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.@__BuildControl_Calvanex_Normative_Content();
            @__parser.AddParsedSubObject(this.Calvanex_Normative_Content);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Looked up under the same name Index.aspx registers its main content with; a page that
        /// supplies no content under this name leaves the region empty apart from its whitespace.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Normative_Content() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Normative_Content = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Normative_Content";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Normative_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Normative_Content"]));
            }
			if ((this.__Template_Calvanex_Normative_Content != null)) {
				this.__Template_Calvanex_Normative_Content.InstantiateIn(@__ctrl);
			}
            return @__ctrl;
        }

        /// <summary>
        /// The content templates are registered with Admin.master during initialization. The
        /// placeholders are only created later, when Admin.master instantiates the matching
        /// regions.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
