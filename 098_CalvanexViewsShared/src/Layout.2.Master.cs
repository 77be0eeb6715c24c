/*
 * Defines a nested master page. It places its own content into SimpleLayout.master and exposes
 * seven placeholders that content pages can fill. Building the control tree registers six content
 * templates against the parent's placeholders. When the parent instantiates one of these
 * templates, the matching builder creates this page's ContentPlaceHolder of the same name. It then
 * copies the child page's template for that name out of ContentTemplates and instantiates it
 * inside the placeholder. The Calvanex_TopRight template wraps the navigation and sidebar
 * placeholders in fixed markup. The content template renders its placeholder, followed by the
 * Spinner partial and a float-tip div.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using System.Web.UI;

namespace Calvanex.Views.Shared
{
	using Calvanex.Core.Mvc;
	
	/// <summary>
	/// Content pages select this master by its path and fill its Calvanex_* placeholders; the page
	/// itself is a content page of SimpleLayout.master.
	/// </summary>
	public class LayoutMasterPage : CalvanexViewMasterPage
	{
		 public LayoutMasterPage()
		 {
			 AppRelativeVirtualPath = "~/Views/Shared/Layout.master";
			 if ((__initialized == false))
			 {
				 __initialized = true;
			 }
			 // These names declare which placeholders content pages may target. They are listed
			 // here before any tree is built, so a content page's Content controls can be matched
			 // against them.
			 global::System.Collections.IList @__contentPlaceHolders = this.ContentPlaceHolders;
			 @__contentPlaceHolders.Add("calvanex_head");
			 @__contentPlaceHolders.Add("calvanex_js");
			 @__contentPlaceHolders.Add("calvanex_css");
			 @__contentPlaceHolders.Add("calvanex_status");
			 @__contentPlaceHolders.Add("calvanex_navigation");
			 @__contentPlaceHolders.Add("calvanex_sidebar");
			 @__contentPlaceHolders.Add("calvanex_content");
		 }
		 
		 /// <summary>
		 /// Static backing, so the value is shared across every instance of this master page.
		 /// </summary>
		 [System.Obsolete]
		 protected override int AutoHandlers
		 {
			 get
			 {
				 return __autoHandlers;
			 }
			 set
			 {
				 __autoHandlers = value;
			 }
		 }
		 protected global::System.Web.HttpApplication ApplicationInstance
		 {
			 get
			 {
				 return ((global::System.Web.HttpApplication)(Context.ApplicationInstance));
			 }
		 }
		 
		/// <summary>
		/// The setter only has a lasting effect when ContentTemplates is null. Otherwise the
		/// placeholder builder overwrites the field with the value read from ContentTemplates
		/// before the template is used.
		/// </summary>
		[global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
		[global::System.Web.UI.TemplateInstance(global::System.Web.UI.TemplateInstance.Single)]
		public virtual global::System.Web.UI.ITemplate Template_Calvanex_Head
		{
			get
			{
				return __Template_Calvanex_Head;
			}
			set
			{
				__Template_Calvanex_Head = value;
			}
		}
		
		[global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
		[global::System.Web.UI.TemplateInstance(global::System.Web.UI.TemplateInstance.Single)]
		public virtual global::System.Web.UI.ITemplate Template_Calvanex_Js
		{
			get
			{
				return __Template_Calvanex_Js;
			}
			set
			{
				__Template_Calvanex_Js = value;
			}
		}
		
		[global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
		[global::System.Web.UI.TemplateInstance(global::System.Web.UI.TemplateInstance.Single)]
		public virtual global::System.Web.UI.ITemplate Template_Calvanex_Css
		{
			get
			{
				return __Template_Calvanex_Css;
			}
			set
			{
				__Template_Calvanex_Css = value;
			}
		}
		
		[global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
		[global::System.Web.UI.TemplateInstance(global::System.Web.UI.TemplateInstance.Single)]
		public virtual global::System.Web.UI.ITemplate Template_Calvanex_Status
		{
			get
			{
				return __Template_Calvanex_Status;
			}
			set
			{
				__Template_Calvanex_Status = value;
			}
		}
		
		[global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
		[global::System.Web.UI.TemplateInstance(global::System.Web.UI.TemplateInstance.Single)]
		public virtual global::System.Web.UI.ITemplate Template_Calvanex_Navigation
		{
			get
			{
				return __Template_Calvanex_Navigation;
			}
			set
			{
				__Template_Calvanex_Navigation = value;
			}
		}
		
		[global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
		[global::System.Web.UI.TemplateInstance(global::System.Web.UI.TemplateInstance.Single)]
		public virtual global::System.Web.UI.ITemplate Template_Calvanex_Sidebar
		{
			get
			{
				return __Template_Calvanex_Sidebar;
			}
			set
			{
				__Template_Calvanex_Sidebar = value;
			}
		}
		
		[global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
		[global::System.Web.UI.TemplateInstance(global::System.Web.UI.TemplateInstance.Single)]
		public virtual global::System.Web.UI.ITemplate Template_Calvanex_Content
		{
			get
			{
				return __Template_Calvanex_Content;
			}
			set
			{
				__Template_Calvanex_Content = value;
			}
		}

		 protected global::System.Web.Profile.DefaultProfile Profile
		 {
			 get
			 {
				 return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
			 }
		 }
		 #region Control Tree Building
		 /// <summary>
		 /// Runs after MasterPageFile points to SimpleLayout.master. It registers one template per
		 /// parent placeholder, keyed by name, and the parent later instantiates each template
		 /// inside its own placeholder.
		 /// </summary>
		 private void @__BuildControlTree(LayoutMasterPage @__ctrl)
		 {
			 ((global::System.Web.UI.MasterPage)(@__ctrl)).MasterPageFile = "~/Views/Shared/SimpleLayout.master";
			 @__ctrl.AddContentTemplate("Calvanex_Head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_44)));
			 global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(this));
			 // Whitespace literals between the templates go into this page's own tree; only the
			 // registered templates end up in the parent's placeholders.
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));
			 @__ctrl.AddContentTemplate("Calvanex_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_45)));
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));
			 @__ctrl.AddContentTemplate("Calvanex_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_46)));
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));
			 @__ctrl.AddContentTemplate("Calvanex_Status", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_47)));
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));
			 // No placeholder of this page is called Calvanex_TopRight. This template fills the
			 // parent's top-right area with navigation markup that contains two of this page's
			 // placeholders.
			 @__ctrl.AddContentTemplate("Calvanex_TopRight", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_48)));
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
			 // Unlike the other templates, this one renders through a delegate so that it can
			 // append the Spinner partial after the content.
			 @__ctrl.AddContentTemplate("Calvanex_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_49)));
		 }
		 
		 /// <summary>
		 /// Builds the content the parent shows in its Calvanex_Head placeholder: surrounding
		 /// whitespace around this page's own Calvanex_Head placeholder.
		 /// </summary>
		 private void @__BuildControl__bctrl_44(global::System.Web.UI.Control @__ctrl)
		 {
			 global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
			 // The builder must run first, because it assigns this.Calvanex_Head; adding the field
			 // before that would add a null or stale control.
			 @__BuildControl_Calvanex_Head();
			 @__parser.AddParsedSubObject(this.Calvanex_Head);
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
		 }
		 
		 /// <summary>
		 /// Creates the placeholder, stores it in the field and gives it its ID, then fills it with
		 /// the content page's template for the same name. The ID must match the key used with
		 /// ContentTemplates, here Calvanex_Head.
		 /// </summary>
		 private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Head()
		 {
			 global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
			 @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			 this.Calvanex_Head = @__ctrl;
			 @__ctrl.TemplateControl = this;
			 @__ctrl.ID = "Calvanex_Head";
			 // ContentTemplates is null when no content page has supplied templates, for example
			 // when the master is used on its own. The field then keeps whatever was set through
			 // Template_Calvanex_Head.
			 if ((this.ContentTemplates != null))
			 {
				 this.__Template_Calvanex_Head = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Head"]));
			 }
			 // With no template, the placeholder is added empty, and its region renders nothing
			 // apart from the surrounding literals.
			 if ((this.__Template_Calvanex_Head != null))
			 {
				 this.__Template_Calvanex_Head.InstantiateIn(@__ctrl);
			 }
			 return @__ctrl;
		 }
		 
		 /// <summary>
		 /// Same pattern as the head template, applied to the Calvanex_Js placeholder.
		 /// </summary>
		 private void @__BuildControl__bctrl_45(global::System.Web.UI.Control @__ctrl)
		 {
			 global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
			 @__BuildControl_Calvanex_Js();
			 @__parser.AddParsedSubObject(this.Calvanex_Js);
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
		 }
		 
		 private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Js()
		 {
			 global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
			 @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			 this.Calvanex_Js = @__ctrl;
			 @__ctrl.TemplateControl = this;
			 @__ctrl.ID = "Calvanex_Js";
			 if ((this.ContentTemplates != null))
			 {
				 this.__Template_Calvanex_Js = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Js"]));
			 }
			 if ((this.__Template_Calvanex_Js != null))
			 {
				 this.__Template_Calvanex_Js.InstantiateIn(@__ctrl);
			 }
			 return @__ctrl;
		 }
		 
		 /// <summary>
		 /// Same pattern, applied to the Calvanex_Css placeholder.
		 /// </summary>
		 private void @__BuildControl__bctrl_46(global::System.Web.UI.Control @__ctrl)
		 {
			 global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
			 @__BuildControl_Calvanex_Css();
			 @__parser.AddParsedSubObject(this.Calvanex_Css);
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
		 }
		 
		 private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Css()
		 {
			 global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
			 @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			 this.Calvanex_Css = @__ctrl;
			 @__ctrl.TemplateControl = this;
			 @__ctrl.ID = "Calvanex_Css";
			 if ((this.ContentTemplates != null))
			 {
				 this.__Template_Calvanex_Css = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Css"]));
			 }
			 if ((this.__Template_Calvanex_Css != null))
			 {
				 this.__Template_Calvanex_Css.InstantiateIn(@__ctrl);
			 }
			 return @__ctrl;
		 }
		 
		 /// <summary>
		 /// Same pattern, applied to the Calvanex_Status placeholder.
		 /// </summary>
		 private void @__BuildControl__bctrl_47(global::System.Web.UI.Control @__ctrl)
		 {
			 global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
			 @__BuildControl_Calvanex_Status();
			 @__parser.AddParsedSubObject(this.Calvanex_Status);
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
		 }
		 
		 private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Status()
		 {
			 global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
			 @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			 this.Calvanex_Status = @__ctrl;
			 @__ctrl.TemplateControl = this;
			 @__ctrl.ID = "Calvanex_Status";
			 if ((this.ContentTemplates != null))
			 {
				 this.__Template_Calvanex_Status = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Status"]));
			 }
			 if ((this.__Template_Calvanex_Status != null))
			 {
				 this.__Template_Calvanex_Status.InstantiateIn(@__ctrl);
			 }
			 return @__ctrl;
		 }
		 
		 /// <summary>
		 /// Output order: the navigation, tabs and wrap divs, then the Calvanex_Navigation
		 /// placeholder; a body div holding Calvanex_Sidebar; then the closing tags. Both
		 /// placeholders are built immediately before they are added.
		 /// </summary>
		 private void @__BuildControl__bctrl_48(global::System.Web.UI.Control @__ctrl)
		 {
			 global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t<div class=\"navigation\">\n\t\t<div class=\"tabs\">\n\t\t\t<div class=\"wrap\">\n\t\t\t\t"));
			 @__BuildControl_Calvanex_Navigation();
			 @__parser.AddParsedSubObject(this.Calvanex_Navigation);
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t\t\t</div>\n\t\t</div>\n\t\t<div class=\"body\">\n\t\t\t"));
			 @__BuildControl_Calvanex_Sidebar();
			 @__parser.AddParsedSubObject(this.Calvanex_Sidebar);
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t\t</div>\n\t</div>\t\n"));
		 }
		 
		 private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Navigation()
		 {
			 global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
			 @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			 this.Calvanex_Navigation = @__ctrl;
			 @__ctrl.TemplateControl = this;
			 @__ctrl.ID = "Calvanex_Navigation";
			 if ((this.ContentTemplates != null))
			 {
				 this.__Template_Calvanex_Navigation = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Navigation"]));
			 }
			 if ((this.__Template_Calvanex_Navigation != null))
			 {
				 this.__Template_Calvanex_Navigation.InstantiateIn(@__ctrl);
			 }
			 return @__ctrl;
		 }
		 
		 private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Sidebar()
		 {
			 global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
			 @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			 this.Calvanex_Sidebar = @__ctrl;
			 @__ctrl.TemplateControl = this;
			 @__ctrl.ID = "Calvanex_Sidebar";
			 if ((this.ContentTemplates != null))
			 {
				 this.__Template_Calvanex_Sidebar = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Sidebar"]));
			 }
			 if ((this.__Template_Calvanex_Sidebar != null))
			 {
				 this.__Template_Calvanex_Sidebar.InstantiateIn(@__ctrl);
			 }
			 return @__ctrl;
		 }
		 /// <summary>
		 /// Replaces the container's normal child rendering, so this method alone decides what the
		 /// Calvanex_Content region outputs.
		 /// </summary>
		 private void @__Render__bctrl_49(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
		 {
			 @__output.Write("\n\t");
			 // Index 0 is the Calvanex_Content placeholder, because the builder adds it as the
			 // container's only child.
			 parameterContainer.Controls[0].RenderControl(@__output);
			 @__output.Write("\n    ");
			 // The Spinner partial is written to the response by the HtmlHelper and is not added
			 // as a control. Its position relative to the surrounding writes depends on both
			 // sharing the same output.
			 global::System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((global::System.Web.Mvc.HtmlHelper)(this.Html)), "Spinner");
			 @__output.Write("<div id=\"float-tip\"></div>\n");
		 }
		 
		 /// <summary>
		 /// The placeholder is built and added as a child before the render delegate is set. The
		 /// delegate relies on finding it at Controls[0].
		 /// </summary>
		 private void @__BuildControl__bctrl_49(global::System.Web.UI.Control @__ctrl)
		 {
			 @__BuildControl_Calvanex_Content();
			 global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
			 @__parser.AddParsedSubObject(this.Calvanex_Content);
			 @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_49));
		 }
		 
		 private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Content()
		 {
			 global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
			 @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			 this.Calvanex_Content = @__ctrl;
			 @__ctrl.TemplateControl = this;
			 @__ctrl.ID = "Calvanex_Content";
			 if ((this.ContentTemplates != null))
			 {
				 this.__Template_Calvanex_Content = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Content"]));
			 }
			 if ((this.__Template_Calvanex_Content != null))
			 {
				 this.__Template_Calvanex_Content.InstantiateIn(@__ctrl);
			 }
			 return @__ctrl;
		 }
		 
		 /// <summary>
		 /// The base initialization runs first, then the string resource pointer is set. The tree
		 /// is built last, which registers the content templates and assigns the master page file.
		 /// </summary>
		 protected override void FrameworkInitialize()
		 {
			 base.FrameworkInitialize();
			 base.SetStringResourcePointer(_stringResource, 0);
			 @__BuildControlTree(this);
		 }
		 #endregion

		 #pragma warning disable 1591

		 private static bool __initialized;
		 private static object _stringResource;
		 
		 /// <summary>
		 /// Each template field is paired with the placeholder field of the same name. The template
		 /// is the content page's template, and the placeholder is the control it is instantiated
		 /// into; both are set by the matching builder method.
		 /// </summary>
		 private global::System.Web.UI.ITemplate __Template_Calvanex_Head;
		 protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Head;
		 
		 private global::System.Web.UI.ITemplate __Template_Calvanex_Js;
		 protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Js;
		 
		 private global::System.Web.UI.ITemplate __Template_Calvanex_Css;
		 protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Css;
		 
		 private global::System.Web.UI.ITemplate __Template_Calvanex_Status;
		 protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Status;
		 
		 private global::System.Web.UI.ITemplate __Template_Calvanex_Navigation;
		 protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Navigation;
		 
		 private global::System.Web.UI.ITemplate __Template_Calvanex_Sidebar;
		 protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Sidebar;
		 
		 private global::System.Web.UI.ITemplate __Template_Calvanex_Content;
		 protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Content;
		 /// <summary>
		 /// Static storage behind the obsolete AutoHandlers property.
		 /// </summary>
		 private static int __autoHandlers;

		 #pragma warning restore 1591

	}

}
