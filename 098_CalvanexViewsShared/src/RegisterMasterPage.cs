/*
 * Defines a nested master page for registration screens that uses Admin.master as its own master.
 * __BuildControlTree does not write a document; it registers five content templates for the outer
 * master's Calvanex_Admin_* slots. Each template's build method runs when the outer master
 * instantiates it, and creates this page's matching slot inside it. Content pages can fill four
 * slots: Register_Head, Register_Js, Register_Css and Register_Content. The sidebar template has
 * no slot and only renders sub-navigation, while render delegates on the head and js templates add
 * the page title and extension output around their slots.
 */
namespace Calvanex.Views.Shared
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Security.Authentication.ExtendedProtection;
	using System.Security.Principal;
	using System.Web;
	using System.Web.Caching;
	using System.Web.DynamicData;
	using System.Web.Hosting;
	using System.Web.Mvc;
	using System.Web.Mvc.Async;
	using System.Web.Mvc.Html;
	using System.Web.Profile;
	using System.Web.Routing;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.WebPages;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using Calvanex.Core.Mvc;
	using Calvanex.UI.Helpers;

	
	/// <summary>
	/// Класс представления 
	/// Calvanex\Views\Shared\Register.master
	/// </summary>
	public class RegisterMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage {
		
		/// <summary>
		/// Static and set on the first construction; nothing in this class reads it afterwards.
		/// </summary>
		private static bool __initialized;
		
		/// <summary>
		/// Handed, with offset 0, to SetStringResourcePointer in FrameworkInitialize.
		/// </summary>
		private static object __stringResource;
		
		/// <summary>
		/// Static backing store for AutoHandlers, shared by all instances.
		/// </summary>
		private static int __autoHandlers;
		
		/// <summary>
		/// The slot fields stay null until the outer master instantiates the template that builds
		/// them, so they cannot be used during this page's own FrameworkInitialize.
		/// </summary>
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Register_Head;
		
		private System.Web.UI.ITemplate __Template_Calvanex_Register_Head;
		
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Register_Js;
		
		private System.Web.UI.ITemplate __Template_Calvanex_Register_Js;
		
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Register_Css;
		
		private System.Web.UI.ITemplate __Template_Calvanex_Register_Css;
		
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Register_Content;
		
		private System.Web.UI.ITemplate __Template_Calvanex_Register_Content;
		
		/// <summary>
		/// Registers the four slot names in lower case; the slots themselves are created later,
		/// inside the content templates.
		/// </summary>
		public RegisterMasterPage() {
			this.AppRelativeVirtualPath = "~/Views/Shared/Register.master";
			if ((global::Calvanex.Views.Shared.RegisterMasterPage.__initialized == false)) {
				global::Calvanex.Views.Shared.RegisterMasterPage.__initialized = true;
			}
			System.Collections.IList __parser = this.ContentPlaceHolders;
			__parser.Add("calvanex_register_head");
			__parser.Add("calvanex_register_js");
			__parser.Add("calvanex_register_css");
			__parser.Add("calvanex_register_content");
		}
		
		/// <summary>
		/// Reads and writes the static __autoHandlers, so the value is not kept per page.
		/// </summary>
		[System.ObsoleteAttribute()]
		protected override int AutoHandlers {
			get {
				return global::Calvanex.Views.Shared.RegisterMasterPage.__autoHandlers;
			}
			set {
				global::Calvanex.Views.Shared.RegisterMasterPage.__autoHandlers = value;
			}
		}
		
		protected System.Web.HttpApplication ApplicationInstance {
			get {
				return this.Context.ApplicationInstance;
			}
		}
		
		/// <summary>
		/// Single instancing lets the template's controls be reached by ID. The slot builder runs
		/// only when the outer master instantiates the enclosing template, and a value set here is
		/// used only when ContentTemplates is null. The other three template properties behave the
		/// same way.
		/// </summary>
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Register_Head {
			get {
				return this.__Template_Calvanex_Register_Head;
			}
			set {
				this.__Template_Calvanex_Register_Head = value;
			}
		}
		
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Register_Js {
			get {
				return this.__Template_Calvanex_Register_Js;
			}
			set {
				this.__Template_Calvanex_Register_Js = value;
			}
		}
		
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Register_Css {
			get {
				return this.__Template_Calvanex_Register_Css;
			}
			set {
				this.__Template_Calvanex_Register_Css = value;
			}
		}
		
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Register_Content {
			get {
				return this.__Template_Calvanex_Register_Content;
			}
			set {
				this.__Template_Calvanex_Register_Content = value;
			}
		}
		
		/// <summary>
		/// A hard cast that throws InvalidCastException if the configured profile is not a
		/// DefaultProfile.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile {
			get {
				return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}
		
		private void __BuildControlTree(global::Calvanex.Views.Shared.RegisterMasterPage __ctrl) {
			// Set before any template is registered, so this page renders through Admin.master.
			// The five templates below are matched to that master's slots by name.
			__ctrl.MasterPageFile = "~/Views/Shared/Admin.master";
			// 
			// Calvanex_Admin_Head
			// 
			this.AddContentTemplate("Calvanex_Admin_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_61)));
			// The newline literals added between the templates are direct children of this page,
			// not of any template.
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			// 
			// __ctrl
			// 
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			// 
			// Calvanex_Admin_Js
			// 
			this.AddContentTemplate("Calvanex_Admin_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_62)));
			// 
			// __ctrl
			// 
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			// 
			// Calvanex_Admin_Css
			// 
			this.AddContentTemplate("Calvanex_Admin_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_63)));
			// 
			// __ctrl
			// 
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			// 
			// Calvanex_Admin_Sidebar
			// 
			this.AddContentTemplate("Calvanex_Admin_Sidebar", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_64)));
			// 
			// __ctrl
			// 
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			// 
			// Calvanex_Admin_Content
			// 
			this.AddContentTemplate("Calvanex_Admin_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_65)));
		}
		
		/// <summary>
		/// Writes a newline, sets the page title, then renders Controls[0], which is the only child
		/// and is the Register_Head slot.
		/// </summary>
		private void __Render__bctrl_61(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
			__output.Write("\n    ");

			// The title is assigned at render time, so it replaces a title set by earlier page
			// code. Content that renders after it in Register_Head can still change it.
			this.Page.Title = I18N.Calvanex.Admin.RegisterLink;
			parameterContainer.Controls[0].RenderControl(__output);

			__output.Write("\n");
		}
		
		/// <summary>
		/// Builds the Register_Head slot into the container the outer master supplies and attaches
		/// __Render__bctrl_61, so the slot is written only through that render method.
		/// </summary>
		private void __BuildControl__bctrl_61(System.Web.UI.Control __ctrl) {
			// 
			// Calvanex_Register_Head
			// 
			this.__BuildControl_Calvanex_Register_Head();
			// 
			// __ctrl
			// 
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(this.Calvanex_Register_Head);
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_61));
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Register_Head() {
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Register_Head = __ctrl;
			// Attributes the slot to this master page rather than to the outer master that hosts
			// the enclosing template.
			__ctrl.TemplateControl = ((System.Web.UI.TemplateControl)(this));
			__ctrl.ID = "Calvanex_Register_Head";
			if ((this.ContentTemplates != null)) {
				this.__Template_Calvanex_Register_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Register_Head"]));
			}
			if ((this.__Template_Calvanex_Register_Head != null)) {
				this.__Template_Calvanex_Register_Head.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		private void __Render__bctrl_62(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
			__output.Write("\n    ");

			// The register js extensions are rendered before the content page's Register_Js slot,
			// so page scripts come after them.
			this.Platform.RenderExtensions("/admin/register/js");

			parameterContainer.Controls[0].RenderControl(__output);

			__output.Write("\n");
		}
		
		/// <summary>
		/// Builds the Register_Js slot as the container's only child, which makes it Controls[0]
		/// for __Render__bctrl_62.
		/// </summary>
		private void __BuildControl__bctrl_62(System.Web.UI.Control __ctrl) {
			// 
			// Calvanex_Register_Js
			// 
			this.__BuildControl_Calvanex_Register_Js();
			// 
			// __ctrl
			// 
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(this.Calvanex_Register_Js);
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_62));
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Register_Js() {
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Register_Js = __ctrl;
			__ctrl.TemplateControl = ((System.Web.UI.TemplateControl)(this));
			__ctrl.ID = "Calvanex_Register_Js";
			if ((this.ContentTemplates != null)) {
				this.__Template_Calvanex_Register_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Register_Js"]));
			}
			if ((this.__Template_Calvanex_Register_Js != null)) {
				this.__Template_Calvanex_Register_Js.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// Attaches no render delegate, so the container renders its three children in order: a
		/// newline, the Register_Css slot and a newline.
		/// </summary>
		private void __BuildControl__bctrl_63(System.Web.UI.Control __ctrl) {
			// 
			// Calvanex_Register_Css
			// 
			this.__BuildControl_Calvanex_Register_Css();
			// 
			// __ctrl
			// 
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
			__parser.AddParsedSubObject(this.Calvanex_Register_Css);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Register_Css() {
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Register_Css = __ctrl;
			__ctrl.TemplateControl = ((System.Web.UI.TemplateControl)(this));
			__ctrl.ID = "Calvanex_Register_Css";
			if ((this.ContentTemplates != null)) {
				this.__Template_Calvanex_Register_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Register_Css"]));
			}
			if ((this.__Template_Calvanex_Register_Css != null)) {
				this.__Template_Calvanex_Register_Css.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// The sidebar has no content slot; its only output is a newline followed by
		/// RenderSubNavigation for the admin navigation path.
		/// </summary>
		private void __Render__bctrl_64(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
			__output.Write("\n    ");

			this.Platform.RenderSubNavigation("/admin/layout/navigation");
		}
		
		/// <summary>
		/// Adds no children, so the render delegate is the only thing this container produces.
		/// </summary>
		private void __BuildControl__bctrl_64(System.Web.UI.Control __ctrl) {
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_64));
		}
		
		/// <summary>
		/// Wraps the Register_Content slot in newline literals and uses default rendering, the same
		/// way as the css template.
		/// </summary>
		private void __BuildControl__bctrl_65(System.Web.UI.Control __ctrl) {
			// 
			// Calvanex_Register_Content
			// 
			this.__BuildControl_Calvanex_Register_Content();
			// 
			// __ctrl
			// 
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
			__parser.AddParsedSubObject(this.Calvanex_Register_Content);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Register_Content() {
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Register_Content = __ctrl;
			__ctrl.TemplateControl = ((System.Web.UI.TemplateControl)(this));
			__ctrl.ID = "Calvanex_Register_Content";
			if ((this.ContentTemplates != null)) {
				this.__Template_Calvanex_Register_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Register_Content"]));
			}
			if ((this.__Template_Calvanex_Register_Content != null)) {
				this.__Template_Calvanex_Register_Content.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// Here the tree build only sets MasterPageFile and registers templates; the Register_*
		/// slots are built later, when the outer master instantiates each template.
		/// </summary>
		protected override void FrameworkInitialize() {
			base.FrameworkInitialize();
			base.SetStringResourcePointer(global::Calvanex.Views.Shared.RegisterMasterPage.__stringResource, 0);
			this.__BuildControlTree(this);
		}
	}
}
