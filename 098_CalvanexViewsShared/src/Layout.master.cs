/*
 * Defines seven content slots for child pages and places them inside the slots of a parent master.
 * The constructor registers the slot names. FrameworkInitialize sets the parent master file and
 * registers one content template for each parent slot it fills. When the parent instantiates such
 * a template, the builder creates this master's ContentPlaceHolder, stores it in the matching
 * field and fills it from the child page's template for that name. Head, Js, Css, Status and
 * Content map one to one onto the parent's slots. Navigation and Sidebar both go into the parent's
 * TopRight slot, wrapped in fixed navigation markup.
 */
namespace Calvanex.Views.Shared
{
	using System;
	using Calvanex;
		
	#region Page
	
	/// <summary>
	/// Страница 
	/// </summary>
    public class LayoutMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage
    {
		private static bool __initialized;
		private static object __stringResource;
		private static int __autoHandlers;

		#region Fields

		/// <summary>
		/// Each placeholder field stays null until the builder for its slot runs. The private
		/// template field beside it holds the content template last used for that slot.
		/// </summary>
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Head;
		private System.Web.UI.ITemplate __Template_Calvanex_Head;

		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Js;
		private System.Web.UI.ITemplate __Template_Calvanex_Js;

		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Css;
		private System.Web.UI.ITemplate __Template_Calvanex_Css;

		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Status;
		private System.Web.UI.ITemplate __Template_Calvanex_Status;

		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Navigation;
		private System.Web.UI.ITemplate __Template_Calvanex_Navigation;

		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Sidebar;
		private System.Web.UI.ITemplate __Template_Calvanex_Sidebar;

		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Content;
		private System.Web.UI.ITemplate __Template_Calvanex_Content;

		#endregion
		
		#region .ctor

        public LayoutMasterPage()
        {
            // Relative URLs and the template source directory of this master are resolved against
            // this view path.
            this.AppRelativeVirtualPath = "~/Views/Shared/Layout.master";
            
			if (!__initialized)
			{
				__initialized = true;
			}

			// A child page may only supply content for names in this list, because its content IDs
			// are checked against it in lowercase. For example, content for Calvanex_Navigation is
			// accepted because calvanex_navigation is listed here. A name missing from the list
			// makes that check fail.
			var __contentPlaceHolders = this.ContentPlaceHolders;
			__contentPlaceHolders.Add("calvanex_head");
			__contentPlaceHolders.Add("calvanex_js");
			__contentPlaceHolders.Add("calvanex_css");
			__contentPlaceHolders.Add("calvanex_status");
			__contentPlaceHolders.Add("calvanex_navigation");
			__contentPlaceHolders.Add("calvanex_sidebar");
			__contentPlaceHolders.Add("calvanex_content");
        }	
        
		#endregion
		
		#region Properties

		/// <summary>
		/// Устанавливает и получает обработчики событий реализованных вручную
		/// </summary>
		[Obsolete]
        protected override int AutoHandlers
        {
            // The value is backed by a static field, so a value set through one instance is seen
            // by every instance of this master.
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return this.Context.ApplicationInstance;
			}
        }

		/// <summary>
		/// TemplateInstance.Single marks the template as instantiated once, so controls declared
		/// inside it can be reached as fields. The container type given is MasterPage.
		/// </summary>
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Head
		{
			get
			{
				return this.__Template_Calvanex_Head; 
			}
			set
			{
				__Template_Calvanex_Head = value;
			}
		}

		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Js
		{
			get
			{
				return this.__Template_Calvanex_Js; 
			}
			set
			{
				__Template_Calvanex_Js = value;
			}
		}

		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Css
		{
			get
			{
				return this.__Template_Calvanex_Css; 
			}
			set
			{
				__Template_Calvanex_Css = value;
			}
		}

		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Status
		{
			get
			{
				return this.__Template_Calvanex_Status; 
			}
			set
			{
				__Template_Calvanex_Status = value;
			}
		}

		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Navigation
		{
			get
			{
				return this.__Template_Calvanex_Navigation; 
			}
			set
			{
				__Template_Calvanex_Navigation = value;
			}
		}

		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Sidebar
		{
			get
			{
				return this.__Template_Calvanex_Sidebar; 
			}
			set
			{
				__Template_Calvanex_Sidebar = value;
			}
		}

		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Content
		{
			get
			{
				return this.__Template_Calvanex_Content; 
			}
			set
			{
				__Template_Calvanex_Content = value;
			}
		}

		/// <summary>
		/// A direct cast: if the configured profile is not a DefaultProfile, reading this property
		/// throws InvalidCastException.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return (System.Web.Profile.DefaultProfile)this.Context.Profile;
			}
        }

		#endregion

		#region Methods
		
		#region Build Control Tree

		/// <summary>
		/// This master is itself nested in SimpleLayout.master. Its output reaches the page only
		/// through content blocks for the parent's slots: Calvanex_Head, Calvanex_Js, Calvanex_Css,
		/// Calvanex_Status, Calvanex_TopRight and Calvanex_Content. The parent must declare each of
		/// these IDs.
		/// </summary>
		private void __BuildControlTree(Calvanex.Views.Shared.LayoutMasterPage __ctrl)
		{
			// Assigning MasterPageFile makes this master nested. The templates registered below
			// are matched to the parent's placeholders by name. AddContentTemplate rejects a name
			// that is already registered, so each parent slot may appear only once in this method.
			__ctrl.MasterPageFile = "~/Views/Shared/SimpleLayout.master";
			this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_36));
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
			this.AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_37));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
			this.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_38));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
			this.AddContentTemplate("Calvanex_Status", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_39));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
			// The Navigation and Sidebar slots of this master exist only inside the parent's
			// Calvanex_TopRight slot. Their fields stay null until that slot is instantiated.
			this.AddContentTemplate("Calvanex_TopRight", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_40));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
			this.AddContentTemplate("Calvanex_Content", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_41));
		}

		/// <summary>
		/// Wraps the Calvanex_Head slot in whitespace literals inside the parent's container. Js,
		/// Css, Status and Content follow the same shape.
		/// </summary>
		private void __BuildControl__bctrl_36(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
			// Must run before the add below, because it is what assigns this.Calvanex_Head. In the
			// other order, a null or stale control would be added.
			__BuildControl_Calvanex_Head();
			__parser.AddParsedSubObject(this.Calvanex_Head);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
		}

		/// <summary>
		/// Builds the Head placeholder: it creates the control, publishes it through Calvanex_Head,
		/// then fills it. The Js, Css, Status, Navigation, Sidebar and Content builders repeat this
		/// with their own field, ID and ContentTemplates key. Each call creates a new control and
		/// replaces the field.
		/// </summary>
		private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Head()
		{
			System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Head = __ctrl;
			// Pointing TemplateControl at this master makes the placeholder and its instantiated
			// content resolve relative paths against this master. This holds even though the
			// placeholder ends up inside the parent's container.
			__ctrl.TemplateControl = this;
			// The ID equals the ContentTemplates key read below and, in lowercase, the name
			// registered in the constructor.
			__ctrl.ID = "Calvanex_Head";
			// ContentTemplates is null when no child page supplied content; the template set
			// through the property is then kept. Otherwise a missing key yields null. For example,
			// a page filling only Calvanex_Content leaves this slot empty, even if a template was
			// set earlier.
			if ((this.ContentTemplates != null))
			{
				this.__Template_Calvanex_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Head"]));
			}
			if ((this.__Template_Calvanex_Head != null))
			{
				// InstantiateIn adds the child page's controls as children of the new placeholder.
				// With no template, the placeholder has no children and renders nothing.
				this.__Template_Calvanex_Head.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}

		private void __BuildControl__bctrl_37(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
			__BuildControl_Calvanex_Js();
			__parser.AddParsedSubObject(this.Calvanex_Js);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
		}

		private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Js()
		{
			System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Js = __ctrl;
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Js";
			if ((this.ContentTemplates != null))
			{
				this.__Template_Calvanex_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Js"]));
			}
			if ((this.__Template_Calvanex_Js != null))
			{
				this.__Template_Calvanex_Js.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}

		private void __BuildControl__bctrl_38(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
			__BuildControl_Calvanex_Css();
			__parser.AddParsedSubObject(this.Calvanex_Css);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
		}

		private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Css()
		{
			System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Css = __ctrl;
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Css";
			if ((this.ContentTemplates != null))
			{
				this.__Template_Calvanex_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Css"]));
			}
			if ((this.__Template_Calvanex_Css != null))
			{
				this.__Template_Calvanex_Css.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}

		private void __BuildControl__bctrl_39(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
			__BuildControl_Calvanex_Status();
			__parser.AddParsedSubObject(this.Calvanex_Status);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
		}

		private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Status()
		{
			System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Status = __ctrl;
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Status";
			if ((this.ContentTemplates != null))
			{
				this.__Template_Calvanex_Status = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Status"]));
			}
			if ((this.__Template_Calvanex_Status != null))
			{
				this.__Template_Calvanex_Status.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}

		/// <summary>
		/// Fills the parent's TopRight slot with two of this master's slots inside fixed markup.
		/// Navigation goes in div.navigation &gt; div.tabs &gt; div.wrap, Sidebar goes in div.body,
		/// and an empty #float-tip div follows. For example, a page that supplies only
		/// Calvanex_Sidebar and Calvanex_Content gets an empty .wrap, its sidebar inside .body, and
		/// its main content in the parent's Content slot.
		/// </summary>
		private void __BuildControl__bctrl_40(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t<div class=\"navigation\">\n\t\t<div class=\"tabs\">\n\t\t\t<div class=\"wrap\">\n" +
					"\t\t\t\t"));
			__BuildControl_Calvanex_Navigation();
			__parser.AddParsedSubObject(this.Calvanex_Navigation);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t\t\t</div>\n\t\t</div>\n\t\t<div class=\"body\">\n\t\t\t"));
			__BuildControl_Calvanex_Sidebar();
			__parser.AddParsedSubObject(this.Calvanex_Sidebar);
			// #float-tip is written each time TopRight is instantiated, even when neither
			// Navigation nor Sidebar has content.
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t\t</div>\n\t</div>\t\n    <div id=\"float-tip\"></div>\n"));
		}

		private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Navigation()
		{
			System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Navigation = __ctrl;
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Navigation";
			if ((this.ContentTemplates != null))
			{
				// The lookup uses this master's own slot name, so a child page targets
				// Calvanex_Navigation directly. It never names the parent's TopRight slot.
				this.__Template_Calvanex_Navigation = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Navigation"]));
			}
			if ((this.__Template_Calvanex_Navigation != null))
			{
				this.__Template_Calvanex_Navigation.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}

		private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Sidebar()
		{
			System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Sidebar = __ctrl;
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Sidebar";
			if ((this.ContentTemplates != null))
			{
				this.__Template_Calvanex_Sidebar = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Sidebar"]));
			}
			if ((this.__Template_Calvanex_Sidebar != null))
			{
				this.__Template_Calvanex_Sidebar.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}

		private void __BuildControl__bctrl_41(System.Web.UI.Control __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
			__BuildControl_Calvanex_Content();
			__parser.AddParsedSubObject(this.Calvanex_Content);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
		}

		private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Content()
		{
			System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
			__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Content = __ctrl;
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Content";
			if ((this.ContentTemplates != null))
			{
				this.__Template_Calvanex_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Content"]));
			}
			if ((this.__Template_Calvanex_Content != null))
			{
				this.__Template_Calvanex_Content.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}

		#endregion
		
		/// <summary>
		/// Base initialization runs first. Then __BuildControlTree sets the parent master and
		/// registers the content templates, so all of this is in place before the page applies
		/// master pages and builds the slots.
		/// </summary>
		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			base.SetStringResourcePointer(__stringResource, 0);
			this.__BuildControlTree(this);
		}

		#endregion
	}
	
	#endregion
}
