/*
 * Turns the admin master page into a control tree that nests inside Layout.master.
 * __BuildControlTree sets that parent and registers seven content templates for Layout.master's
 * slots (head, scripts, styles, sidebar, navigation, status and content). Five of those templates
 * wrap one of this page's own ContentPlaceHolders, filled from the child page's ContentTemplates
 * when Layout.master builds the slot. Navigation and status have no placeholder and are produced
 * only by render delegates that call the platform and admin helpers. FrameworkInitialize ties it
 * together: base setup, then the string resource pointer, then the tree.
 */
using Calvanex;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

namespace Calvanex.Views.Shared
{
	/// <summary>
	/// Layout.master sees this page as one content page with seven slots filled, while admin views
	/// see it as a master with five placeholders.
	/// </summary>
	public class AdminMasterPage : CalvanexViewMasterPage
	{
		/// <summary>
		/// Static, so it is shared by every instance; the first constructor run flips it to true
		/// and later ones leave it alone.
		/// </summary>
		private static bool __initialized;
		/// <summary>
		/// Handed to SetStringResourcePointer with offset 0 in FrameworkInitialize.
		/// </summary>
		private static object __stringResource;
		/// <summary>
		/// Backs AutoHandlers; being static, a value set through one page instance is seen by all
		/// of them.
		/// </summary>
		private static int __autoHandlers;
		
		/// <summary>
		/// Each placeholder field stays null until its __BuildControl_* method runs while
		/// Layout.master builds the matching slot; each template field holds the child page's
		/// content for it.
		/// </summary>
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Admin_Head;
		private System.Web.UI.ITemplate __Template_Calvanex_Admin_Head;
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Admin_Js;
		private System.Web.UI.ITemplate __Template_Calvanex_Admin_Js;
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Admin_Css;
		private System.Web.UI.ITemplate __Template_Calvanex_Admin_Css;
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Admin_Sidebar;
		private System.Web.UI.ITemplate __Template_Calvanex_Admin_Sidebar;
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Admin_Content;
		private System.Web.UI.ITemplate __Template_Calvanex_Admin_Content;
		
		public AdminMasterPage()
		{
			this.AppRelativeVirtualPath = "~/Views/Shared/Admin.master";
			if ((global::Calvanex.Views.Shared.AdminMasterPage.__initialized == false))
			{
				global::Calvanex.Views.Shared.AdminMasterPage.__initialized = true;
			}
			// Registers the placeholder names that child pages may fill, one for each of the five
			// ContentPlaceHolder fields above.
			System.Collections.IList __contentPlaceHolders = this.ContentPlaceHolders;
			__contentPlaceHolders.Add("calvanex_admin_head");
			__contentPlaceHolders.Add("calvanex_admin_js");
			__contentPlaceHolders.Add("calvanex_admin_css");
			__contentPlaceHolders.Add("calvanex_admin_sidebar");
			__contentPlaceHolders.Add("calvanex_admin_content");
		}

		[System.Obsolete()]
		protected override int AutoHandlers
		{
			get
			{
				return global::Calvanex.Views.Shared.AdminMasterPage.__autoHandlers;
			}
			set
			{
				global::Calvanex.Views.Shared.AdminMasterPage.__autoHandlers = value;
			}
		}
		/// <summary>
		/// Reads through Context, so it works only while a request is being handled.
		/// </summary>
		protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return this.Context.ApplicationInstance;
			}
		}
		
		/// <summary>
		/// The setter's value lasts only until the placeholder is built: when ContentTemplates
		/// exists, the builder overwrites this field from it, with null if the child page gave no
		/// entry.
		/// </summary>
		[System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Admin_Head
		{
			get
			{
				return __Template_Calvanex_Admin_Head;
			}
			set
			{
				__Template_Calvanex_Admin_Head = value;
			}
		}
		
		[System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Admin_Js
		{
			get
			{
				return __Template_Calvanex_Admin_Js;
			}
			set
			{
				__Template_Calvanex_Admin_Js = value;
			}
		}
		
		[System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Admin_Css
		{
			get
			{
				return __Template_Calvanex_Admin_Css;
			}
			set
			{
				__Template_Calvanex_Admin_Css = value;
			}
		}
		
		[System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Admin_Sidebar
		{
			get
			{
				return __Template_Calvanex_Admin_Sidebar;
			}
			set
			{
				__Template_Calvanex_Admin_Sidebar = value;
			}
		}
		
		[System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Admin_Content
		{
			get
			{
				return __Template_Calvanex_Admin_Content;
			}
			set
			{
				__Template_Calvanex_Admin_Content = value;
			}
		}
		
		/// <summary>
		/// A direct cast, so an InvalidCastException is thrown if Context.Profile is not a
		/// DefaultProfile.
		/// </summary>
		protected global::System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}

		/// <summary>
		/// Only registers templates and whitespace literals here; no slot content is built in this
		/// method.
		/// </summary>
		private void __BuildControlTree(global::Calvanex.Views.Shared.AdminMasterPage __ctrl)
		{
			__ctrl.MasterPageFile = "~/Views/Shared/Layout.master";
			// The builder only wraps a delegate. The Calvanex_Head content is built when
			// Layout.master instantiates its slot, not at this point.
			this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_2)));
			// The literals reproduce the whitespace between the Content blocks of the markup and
			// become direct children of this page.
			System.Web.UI.IParserAccessor __parser = __ctrl;
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
			this.AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_3)));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			this.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_4)));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			this.AddContentTemplate("Calvanex_Sidebar", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_5)));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			// Navigation and Status are filled by this page itself, with no placeholder a child
			// page can use.
			this.AddContentTemplate("Calvanex_Navigation", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_6)));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			this.AddContentTemplate("Calvanex_Status", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_7)));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
			this.AddContentTemplate("Calvanex_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_8)));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\t"));
		}
		
		/// <summary>
		/// Fills Layout.master's Calvanex_Head slot with whitespace, the admin head placeholder,
		/// and more whitespace.
		/// </summary>
		private void __BuildControl__bctrl_2(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = __ctrl;
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
			__parser.AddParsedSubObject(this.__BuildControl_Calvanex_Admin_Head());
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
		}
		
		/// <summary>
		/// Every placeholder builder follows the same order: create, store in the field, set
		/// TemplateControl and ID, pick up the child's template, then instantiate it inside the
		/// placeholder.
		/// </summary>
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Admin_Head()
		{
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			// The field is assigned before the template is instantiated, so code using
			// Calvanex_Admin_Head sees this placeholder once the tree is built.
			this.Calvanex_Admin_Head = __ctrl;
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Admin_Head";
			// When ContentTemplates exists but has no entry for this ID, the Hashtable indexer
			// returns null, so the placeholder is left empty.
			if ((this.ContentTemplates != null))
			{
				this.__Template_Calvanex_Admin_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Admin_Head"]));
			}
			// With no template the placeholder has no children and renders nothing.
			if ((this.__Template_Calvanex_Admin_Head != null))
			{
				this.__Template_Calvanex_Admin_Head.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// Output order for the Js slot: a tab and newline, the two extension calls, the admin
		/// scripts placeholder, then a closing run of whitespace.
		/// </summary>
		private void __Render__bctrl_3(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
		{
__output.Write("\t\n    ");
// Only paths are passed to RenderExtensions, not __output.
this.Platform.RenderExtensions("/virtual-scroll");
this.Platform.RenderExtensions("/valritia-webcomponents");
// Controls[0] is the Calvanex_Admin_Js placeholder, the only child added in
// __BuildControl__bctrl_3. Writing it here puts the page's own scripts after both shared extension
// bundles. If another child is added before it, index 0 renders the wrong control.
parameterContainer.Controls[0].RenderControl(__output);
__output.Write("\t\t\n");
		}
		
		/// <summary>
		/// Because a render delegate is set, the slot renders only through __Render__bctrl_3; the
		/// placeholder child is drawn only when that method calls RenderControl on it.
		/// </summary>
		private void __BuildControl__bctrl_3(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = __ctrl;
			__parser.AddParsedSubObject(this.__BuildControl_Calvanex_Admin_Js());
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_3));
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Admin_Js()
		{
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Admin_Js = __ctrl;
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Admin_Js";
			if ((this.ContentTemplates != null))
			{
				this.__Template_Calvanex_Admin_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Admin_Js"]));
			}
			if ((this.__Template_Calvanex_Admin_Js != null))
			{
				this.__Template_Calvanex_Admin_Js.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// Fills the Calvanex_Css slot with the admin styles placeholder wrapped in whitespace.
		/// </summary>
		private void __BuildControl__bctrl_4(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = __ctrl;
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
			__parser.AddParsedSubObject(this.__BuildControl_Calvanex_Admin_Css());
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\t\n"));
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Admin_Css()
		{
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Admin_Css = __ctrl;
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Admin_Css";
			if ((this.ContentTemplates != null))
			{
				this.__Template_Calvanex_Admin_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Admin_Css"]));
			}
			if ((this.__Template_Calvanex_Admin_Css != null))
			{
				this.__Template_Calvanex_Admin_Css.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// Fills the Calvanex_Sidebar slot with the admin sidebar placeholder wrapped in
		/// whitespace.
		/// </summary>
		private void __BuildControl__bctrl_5(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = __ctrl;
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
			__parser.AddParsedSubObject(this.__BuildControl_Calvanex_Admin_Sidebar());
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Admin_Sidebar()
		{
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Admin_Sidebar = __ctrl;
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Admin_Sidebar";
			if ((this.ContentTemplates != null))
			{
				this.__Template_Calvanex_Admin_Sidebar = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Admin_Sidebar"]));
			}
			if ((this.__Template_Calvanex_Admin_Sidebar != null))
			{
				this.__Template_Calvanex_Admin_Sidebar.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// Writes a newline and tab to the output, then hands off to the platform.
		/// </summary>
		private void __Render__bctrl_6(System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
		{
__output.Write("\n\t");
// The navigation markup is produced by the platform from this path and fills Layout.master's
// Calvanex_Navigation slot.
this.Platform.RenderNavigation("/admin/layout/navigation");
        }

		/// <summary>
		/// This container gets no child controls, only the render delegate, so its output is
		/// whatever __Render__bctrl_6 produces.
		/// </summary>
		private void __BuildControl__bctrl_6(System.Web.UI.Control __ctrl)
		{
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_6));
		}
		
		/// <summary>
		/// Status slot: the logout link, then the about link with false, then the node item only
		/// when the enterprise check passes.
		/// </summary>
		private void __Render__bctrl_7(System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
		{
__output.Write("\n\t");
global::Calvanex.UI.Helpers.AdminHelpers.RenderLogoutLink(this.Html);
global::Calvanex.UI.Helpers.AdminHelpers.RenderAboutLink(this.Html, false);

            // On other editions the status area holds just the two links.
            if (ProductInfo.IsEnterprise())
            {
global::Calvanex.UI.Helpers.AdminHelpers.RenderNode(this.Html);

            }
        }
		
		/// <summary>
		/// Like the navigation slot, this container has no children and relies on its render
		/// delegate.
		/// </summary>
		private void __BuildControl__bctrl_7(System.Web.UI.Control __ctrl)
		{
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_7));
		}
		
		/// <summary>
		/// The notify element and script are added before the placeholder, so they appear ahead of
		/// each admin view's content in the slot.
		/// </summary>
		private void __BuildControl__bctrl_8(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = __ctrl;
			// The script runs on DOM ready, so it also reaches elements rendered later by the
			// content placeholder. After the namespace loads, each .refresh-language element gets
			// its text from its value attribute as a key. For example, value="Save" shows the
			// translation of 'Calvanex.Admin.I18N:Save'. The menu plugins bind to #head
			// .navigation, which Layout.master is expected to render.
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <calvanex-notify id=\"notify-calvanex-admin\" zIndex=\"9999\" top=\"20px\" width=\"100%\" margin=\"0 100px\"></calvanex-notify>\n\t<script type=\"text/javascript\">\n\n        $(function () {\n            $.i18n.loadNamespace('Calvanex.Admin.I18N', function () {\n                $('.refresh-language').each(function () {\n                    var langKey = $(this).attr('value');\n\n                    $(this).text($.i18n.t('Calvanex.Admin.I18N:' + langKey));\n                });\n            });\n\n            $('#head .navigation').olimpmenu();\n            $('#head .navigation .links').olimpmenulinks();\n        });\n    </script>\t\n\t"));
			__parser.AddParsedSubObject(this.__BuildControl_Calvanex_Admin_Content());
			// Trailing whitespace literal closing the content slot.
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\t\n"));
		}
		
		/// <summary>
		/// Unlike the other four placeholders, this one is preceded by shared markup in its slot
		/// (see __BuildControl__bctrl_8).
		/// </summary>
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Admin_Content()
		{
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Admin_Content = __ctrl;
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Admin_Content";
			if ((this.ContentTemplates != null))
			{
				this.__Template_Calvanex_Admin_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Admin_Content"]));
			}
			if ((this.__Template_Calvanex_Admin_Content != null))
			{
				this.__Template_Calvanex_Admin_Content.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}

		/// <summary>
		/// Runs before the page lifecycle events, so MasterPageFile and the content templates are
		/// in place before Layout.master is applied.
		/// </summary>
		protected override void FrameworkInitialize()
		{
			// Base setup has to run first; the string resource pointer and control tree are
			// applied on top of it.
			base.FrameworkInitialize();
			base.SetStringResourcePointer(global::Calvanex.Views.Shared.AdminMasterPage.__stringResource, 0);
			this.__BuildControlTree(this);
		}
	}
}
