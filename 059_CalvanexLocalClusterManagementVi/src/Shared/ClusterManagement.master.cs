/*
 * Places a cluster-management layout inside Admin.master by acting as that master's content page
 * while also exposing four regions of its own (head, js, css, content) to the views beneath it.
 * Building the control tree registers one template per Admin region, and each template, once
 * instantiated, creates the matching placeholder here and fills it from the view's
 * ContentTemplates under the same ID. The head region writes a localized title before its
 * placeholder, and the sidebar region renders a fixed sub-navigation with no placeholder.
 * FrameworkInitialize drives this after the base initialization.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Mvc;
using System.Web.Profile;
using System.Web.Security;
using Calvanex.I18N;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

namespace Calvanex.LocalClusterManagement.Views.Shared
{
	#region Classes

	/// <summary>
	/// <para>Represents the ClusterManagement.master template.</para>
	/// </summary>
	public class ClusterManagementMasterPage : CalvanexViewMasterPage
	{
		#region Constructors

		/// <summary>
		/// <para>Initializes a new <see cref="ClusterManagementMasterPage" /> instance.</para>
		/// </summary>
		public ClusterManagementMasterPage()
		{
			// ASP.NET resolves "~/" and relative URLs for controls of this page against this path.
			this.AppRelativeVirtualPath = "~/Views/Shared/ClusterManagement.master";
			if ((__initialized == false))
			{
				__initialized = true;
			}
			// Each name registered here is the lowercase form of a placeholder ID built below, and
			// a view can only supply content for a region registered in this list.
			IList contentPlaceHolders = ContentPlaceHolders;
			contentPlaceHolders.Add("calvanex_clustermanagement_head");
			contentPlaceHolders.Add("calvanex_clustermanagement_js");
			contentPlaceHolders.Add("calvanex_clustermanagement_css");
			contentPlaceHolders.Add("calvanex_clustermanagement_content");
		}

		#endregion

		#region Fields

		private static bool __initialized;
		
		/// <summary>
		/// The field is static, so all instances share it; FrameworkInitialize passes it to
		/// SetStringResourcePointer with offset 0.
		/// </summary>
		private static object __stringResource;
		
		private static int __autoHandlers;
		#endregion

		#region Properties

		/// <summary>
		/// The value sits in a static field, so setting it on one instance changes it for every
		/// instance of this page.
		/// </summary>
		[Obsolete]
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
		
		/// <summary>
		/// <para>Gets the HttpApplication object for the current Web request.</para>
		/// </summary>
		protected HttpApplication ApplicationInstance
		{
			get
			{
				// This reads from the current Context, so it only works while a request is being
				// handled.
				return Context.ApplicationInstance;
			}
		}
		
		/// <summary>
		/// <para>Gets or sets the Calvanex_ClusterManagement_Head content placeholder control.</para>
		/// </summary>
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_ClusterManagement_Head
		{
			get;
			set;
		}

		/// <summary>
		/// Each Template_ property holds the view's template for the placeholder of the same name.
		/// It is filled while that placeholder is built and stays null when the view supplies
		/// nothing, which leaves the placeholder empty.
		/// </summary>
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_ClusterManagement_Head
		{
			get;
			set;
		}

		/// <summary>
		/// <para>Gets or sets the Calvanex_ClusterManagement_Js content placeholder control.</para>
		/// </summary>
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_ClusterManagement_Js
		{
			get;
			set;
		}

		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_ClusterManagement_Js
		{
			get;
			set;
		}

		/// <summary>
		/// <para>Gets or sets the Calvanex_ClusterManagement_Css content placeholder control.</para>
		/// </summary>
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_ClusterManagement_Css
		{
			get;
			set;
		}

		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_ClusterManagement_Css
		{
			get;
			set;
		}

		/// <summary>
		/// <para>Gets or sets the Calvanex_ClusterManagement_Content content placeholder control.</para>
		/// </summary>
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_ClusterManagement_Content
		{
			get;
			set;
		}

		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_ClusterManagement_Content
		{
			get;
			set;
		}

		/// <summary>
		/// <para>Gets the <see cref="DefaultProfile" /> object for the current user.</para>
		/// </summary>
		protected new DefaultProfile Profile
		{
			get
			{
				// The cast is direct, so a profile of any other type throws InvalidCastException,
				// while a null profile comes back as null.
				return ((DefaultProfile)(Context.Profile));
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// The master file is set before the templates are added because this page is itself a
		/// content page of Admin.master. Each AddContentTemplate key names a region of that master,
		/// and the literal controls only carry the whitespace between the blocks.
		/// </summary>
		private void __BuildControlTree(ClusterManagementMasterPage __ctrl)
		{
			__ctrl.MasterPageFile = "~/Views/Shared/Admin.master";
			// The builder runs the delegate only when Admin.master instantiates its region, so
			// this page's own placeholders are created then and not here.
			this.AddContentTemplate("Calvanex_Admin_Head", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_6));
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
			this.AddContentTemplate("Calvanex_Admin_Js", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_7));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			this.AddContentTemplate("Calvanex_Admin_Css", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_8));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			this.AddContentTemplate("Calvanex_Admin_Sidebar", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_9));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			this.AddContentTemplate("Calvanex_Admin_Content", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_10));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\t"));
		}
		
		/// <summary>
		/// A render delegate replaces default child rendering, so the placeholder must be rendered
		/// explicitly. Controls[0] is the head placeholder, the only child that
		/// __BuildControl__bctrl_6 adds, which places the view's head markup right after the title.
		/// </summary>
		private void __Render__bctrl_6(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			__output.Write("\n\t<title>");
			__output.Write(Calvanex.I18N.Calvanex.LocalClusterManagement.Cluster);
			__output.Write("</title>\t\t\t\n\t");
			parameterContainer.Controls[0].RenderControl(__output);
			__output.Write("\t\n");
		}
		
		/// <summary>
		/// The placeholder is built and added first because the render delegate above reads it back
		/// as Controls[0].
		/// </summary>
		private void __BuildControl__bctrl_6(System.Web.UI.Control __ctrl)
		{
			__BuildControl_Calvanex_ClusterManagement_Head();
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(this.Calvanex_ClusterManagement_Head);
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod( this.__Render__bctrl_6));
		}
		
		/// <summary>
		/// Each placeholder builder works the same way: it creates the control and stores it in its
		/// property, then sets TemplateControl so controls inside resolve against this page. It
		/// then looks up the view's template under the same ID. For example, a view with a Content
		/// block for "Calvanex_ClusterManagement_Head" yields a template that InstantiateIn copies
		/// into the placeholder, while a view without one yields null and the placeholder renders
		/// nothing.
		/// </summary>
		private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_ClusterManagement_Head()
		{
			System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			this.Calvanex_ClusterManagement_Head = __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_ClusterManagement_Head";
			// When ContentTemplates is null the property is not reassigned, so it keeps any
			// template set on it earlier.
			if ((this.ContentTemplates != null))
			{
				this.Template_Calvanex_ClusterManagement_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_ClusterManagement_Head"]));
			}
			if ((this.Template_Calvanex_ClusterManagement_Head != null))
			{
				this.Template_Calvanex_ClusterManagement_Head.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// The placeholder has to exist before it is added, so the builder runs before
		/// AddParsedSubObject and the literals keep the surrounding whitespace in order.
		/// </summary>
		private void __BuildControl__bctrl_7(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\t"));
			__BuildControl_Calvanex_ClusterManagement_Js();
			__parser.AddParsedSubObject(this.Calvanex_ClusterManagement_Js);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\t\n"));
		}
		
		private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_ClusterManagement_Js()
		{
			System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			this.Calvanex_ClusterManagement_Js = __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_ClusterManagement_Js";
			if ((this.ContentTemplates != null))
			{
				this.Template_Calvanex_ClusterManagement_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_ClusterManagement_Js"]));
			}
			if ((this.Template_Calvanex_ClusterManagement_Js != null))
			{
				this.Template_Calvanex_ClusterManagement_Js.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// This has the same shape as the js region, with the css placeholder placed between two
		/// whitespace literals.
		/// </summary>
		private void __BuildControl__bctrl_8(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
			__BuildControl_Calvanex_ClusterManagement_Css();
			__parser.AddParsedSubObject(this.Calvanex_ClusterManagement_Css);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\t\n"));
		}
		
		private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_ClusterManagement_Css()
		{
			System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			this.Calvanex_ClusterManagement_Css = __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_ClusterManagement_Css";
			if ((this.ContentTemplates != null))
			{
				this.Template_Calvanex_ClusterManagement_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_ClusterManagement_Css"]));
			}
			if ((this.Template_Calvanex_ClusterManagement_Css != null))
			{
				this.Template_Calvanex_ClusterManagement_Css.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// The sidebar has no placeholder, so views under this master cannot replace it and always
		/// get the sub-navigation for this fixed path.
		/// </summary>
		private void __Render__bctrl_9(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			__output.Write("\n\t");
			Platform.RenderSubNavigation("/admin/layout/navigation");
		}
		
		/// <summary>
		/// No child controls are added, so the render delegate is the sole source of this region's
		/// output.
		/// </summary>
		private void __BuildControl__bctrl_9(System.Web.UI.Control __ctrl)
		{
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod( this.__Render__bctrl_9));
		}
		
		/// <summary>
		/// Main view content ends up in Admin.master's content region by way of this placeholder.
		/// </summary>
		private void __BuildControl__bctrl_10(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\t\n\t"));
			__BuildControl_Calvanex_ClusterManagement_Content();
			__parser.AddParsedSubObject(this.Calvanex_ClusterManagement_Content);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\t\n"));
		}
		
		private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_ClusterManagement_Content()
		{
			System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			this.Calvanex_ClusterManagement_Content = __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_ClusterManagement_Content";
			if ((this.ContentTemplates != null))
			{
				this.Template_Calvanex_ClusterManagement_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_ClusterManagement_Content"]));
			}
			if ((this.Template_Calvanex_ClusterManagement_Content != null))
			{
				this.Template_Calvanex_ClusterManagement_Content.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// <para>Performs framework-level intialization.</para>
		/// </summary>
		protected override void FrameworkInitialize()
		{
			// The base initialization runs first, then the string resource pointer is set, and the
			// tree is built last. This registers the Admin master file and every content template
			// before the rest of the page lifecycle runs.
			base.FrameworkInitialize();
			base.SetStringResourcePointer(__stringResource, 0);
			this.__BuildControlTree(this);
		}
		#endregion
	}
	
	#endregion
}
