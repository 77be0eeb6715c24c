/*
 * Lays out the standard sign-in page inside SimpleLayout.master, forwarding six content slots to
 * the parent under the same names. FrameworkInitialize builds the tree: it sets the parent master
 * and registers one template for each slot. When the parent instantiates a template, the matching
 * builder creates this master's placeholder of that name, fills it from the content page's
 * template, and nests it in the parent's slot. Only the script slot renders through a delegate,
 * which places platform extensions before the page scripts. The other slots, including the content
 * slot with its notification element, are assembled from literal controls.
 */
namespace Calvanex.Auth.Views.Shared
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Calvanex;
    using Calvanex.Core;
    using Calvanex.Core.Mvc;
	using Calvanex.UI.Helpers;
		
    /// <summary>
    ///用户登陆布局母版
    /// </summary>
    public class AuthUserMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage
    {
        public AuthUserMasterPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/AuthUser.master";
            // __initialized is static, so it becomes true on the first construction and stays true
            // for the rest of the application domain.
            if (!__initialized) 
            {
                __initialized = true;
            }
			// All six slots a content page may target are listed in lower case. Unlike the popup
			// layout, this one also offers the status and top-right slots.
			IList __contentPlaceHolders = this.ContentPlaceHolders;
			__contentPlaceHolders.Add("calvanex_head");
			__contentPlaceHolders.Add("calvanex_js");
			__contentPlaceHolders.Add("calvanex_css");
			__contentPlaceHolders.Add("calvanex_status");
			__contentPlaceHolders.Add("calvanex_topright");
			__contentPlaceHolders.Add("calvanex_content");
        }

		[Obsolete]
		protected override int AutoHandlers 
		{
			get => __autoHandlers; 
			set => __autoHandlers = value;
		}

		protected System.Web.HttpApplication ApplicationInstance => this.Context.ApplicationInstance;

        /// <summary>
        /// Each placeholder field stays null until its builder runs, which happens when the parent
        /// instantiates the matching template.
        /// </summary>
        protected ContentPlaceHolder Calvanex_Head;
        
        private ITemplate __Template_Calvanex_Head;

		[TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Head
        { 
            get => __Template_Calvanex_Head;
            set => __Template_Calvanex_Head = value;
        }

        protected ContentPlaceHolder Calvanex_Js;
        
        private ITemplate __Template_Calvanex_Js;

		[TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Js
        { 
            get => __Template_Calvanex_Js;
            set => __Template_Calvanex_Js = value;
        }

        protected ContentPlaceHolder Calvanex_Css;
        
        private ITemplate __Template_Calvanex_Css;

		[TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Css
        { 
            get => __Template_Calvanex_Css;
            set => __Template_Calvanex_Css = value;
        }

        /// <summary>
        /// The status and top-right slots follow the same pattern as the others: a field assigned
        /// by the builder, and a template property that ContentTemplates can replace.
        /// </summary>
        protected ContentPlaceHolder Calvanex_Status;

        private ITemplate __Template_Calvanex_Status;

		[TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Status
        { 
            get => __Template_Calvanex_Status;
            set => __Template_Calvanex_Status = value;
        }

        protected ContentPlaceHolder Calvanex_TopRight;
        
        private ITemplate __Template_Calvanex_TopRight;

		[TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_TopRight
        { 
            get => __Template_Calvanex_TopRight;
            set => __Template_Calvanex_TopRight = value;
        }

        protected ContentPlaceHolder Calvanex_Content;
        
        private ITemplate __Template_Calvanex_Content;

		[TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Content
        { 
            get => __Template_Calvanex_Content;
            set => __Template_Calvanex_Content = value;
        }

        /// <summary>
        /// The cast throws if the request's profile is of another type, and yields null when
        /// Context.Profile is null.
        /// </summary>
        protected DefaultProfile Profile => (DefaultProfile)this.Context.Profile;

		static bool __initialized;
		static object __stringResource;
		static int __autoHandlers;

		private void __BuildControlTree(AuthUserMasterPage __ctrl) 
		{
			// The parent must expose all six names used as keys below, because each key equals
			// this master's own slot name. A parent slot that is missing leaves that page content
			// unused.
			__ctrl.MasterPageFile = "~/Views/Shared/SimpleLayout.master";
			// Registering a template does not build anything yet. The builder runs later, when the
			// parent instantiates its slot.
			AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(this.__BuildControl__bctrl_34));
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
			AddContentTemplate("Calvanex_Js", new CompiledTemplateBuilder(this.__BuildControl__bctrl_35));
			__parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
			AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(this.__BuildControl__bctrl_36));
			__parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
			AddContentTemplate("Calvanex_Status", new CompiledTemplateBuilder(this.__BuildControl__bctrl_37));
			__parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
			AddContentTemplate("Calvanex_TopRight", new CompiledTemplateBuilder(this.__BuildControl__bctrl_38));
			__parser.AddParsedSubObject(new LiteralControl("\n\n"));
			AddContentTemplate("Calvanex_Content", new CompiledTemplateBuilder(this.__BuildControl__bctrl_39));
		}

		private void __BuildControl__bctrl_34(System.Web.UI.Control __ctrl) 
		{
			// The children are added in order as whitespace literal, head placeholder, whitespace
			// literal.
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			
			__parser.AddParsedSubObject(new LiteralControl("\t\n\t"));
			
			__BuildControl_Calvanex_Head();
			__parser.AddParsedSubObject(Calvanex_Head);
			
			__parser.AddParsedSubObject(new LiteralControl("\t\n"));
		}

		private ContentPlaceHolder __BuildControl_Calvanex_Head() 
		{
			ContentPlaceHolder __ctrl = this.Calvanex_Head = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Head";
            // A null ContentTemplates means no page supplied any content. When it exists but has
            // no entry for this slot, the indexer yields null and replaces any template set
            // through Template_Calvanex_Head, leaving the slot empty.
            if(ContentTemplates != null) __Template_Calvanex_Head = (ITemplate)ContentTemplates["Calvanex_Head"];

            // Without a template the placeholder is still created, just empty, so Calvanex_Head is
            // set once this method has run.
            if (__Template_Calvanex_Head != null)
            {
                __Template_Calvanex_Head.InstantiateIn(__ctrl);
            }

			return __ctrl;
		}

		private void __BuildControl__bctrl_35(System.Web.UI.Control __ctrl) 
		{
			// This call runs before the placeholder is added, because AddParsedSubObject takes the
			// field it assigns. The placeholder is the container's only child.
			__BuildControl_Calvanex_Js();
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(Calvanex_Js);
			
			// After this, the container renders only through __Render__bctrl_35, so its children
			// are not rendered automatically.
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_35));
		}
		
		private void __Render__bctrl_35(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) 
		{
			__output.Write("\n    ");
			// Both extensions are requested before the page's Calvanex_Js placeholder renders, in
			// the order shown.
			Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/olimpoks-webcomponents");
			
			Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/auth-user/js");
			
			// Controls[0] is the Calvanex_Js placeholder, the only child added in
			// __BuildControl__bctrl_35. Adding a child before it would render the wrong control
			// here.
			parameterContainer.Controls[0].RenderControl(__output);
			__output.Write("\t\n");
		}

		private ContentPlaceHolder __BuildControl_Calvanex_Js() 
		{
			ContentPlaceHolder __ctrl = this.Calvanex_Js = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Js";
            // The same ContentTemplates rule as the head slot applies here: a missing entry clears
            // any preset template.
            if(ContentTemplates != null) __Template_Calvanex_Js = (ITemplate)ContentTemplates["Calvanex_Js"];

            if (__Template_Calvanex_Js != null)
            {
                __Template_Calvanex_Js.InstantiateIn(__ctrl);
            }

			return __ctrl;
		}

		private void __BuildControl__bctrl_36(System.Web.UI.Control __ctrl) 
		{
			// The CSS slot adds no fixed styles of its own. Only whitespace surrounds the page's
			// CSS placeholder.
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			
			__parser.AddParsedSubObject(new LiteralControl("\n\t"));
			
			__BuildControl_Calvanex_Css();
			__parser.AddParsedSubObject(Calvanex_Css);
			
			__parser.AddParsedSubObject(new LiteralControl("\t\n"));
		}

		private ContentPlaceHolder __BuildControl_Calvanex_Css() 
		{
			ContentPlaceHolder __ctrl = this.Calvanex_Css = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Css";
            if(ContentTemplates != null) __Template_Calvanex_Css = (ITemplate)ContentTemplates["Calvanex_Css"];

            if (__Template_Calvanex_Css != null)
            {
                __Template_Calvanex_Css.InstantiateIn(__ctrl);
            }

			return __ctrl;
		}

		private void __BuildControl__bctrl_37(System.Web.UI.Control __ctrl) 
		{
			// The children are added in order as whitespace literal, status placeholder,
			// whitespace literal.
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			
			__parser.AddParsedSubObject(new LiteralControl("\n\t"));
			
			__BuildControl_Calvanex_Status();
			__parser.AddParsedSubObject(Calvanex_Status);
			
			__parser.AddParsedSubObject(new LiteralControl("\t\n"));
		}

		private ContentPlaceHolder __BuildControl_Calvanex_Status() 
		{
			ContentPlaceHolder __ctrl = this.Calvanex_Status = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Status";
            // A page that supplies content but no status slot leaves this placeholder empty.
            if(ContentTemplates != null) __Template_Calvanex_Status = (ITemplate)ContentTemplates["Calvanex_Status"];

            if (__Template_Calvanex_Status != null)
            {
                __Template_Calvanex_Status.InstantiateIn(__ctrl);
            }

			return __ctrl;
		}

		private void __BuildControl__bctrl_38(System.Web.UI.Control __ctrl) 
		{
			// The children are added in order as whitespace literal, top-right placeholder,
			// whitespace literal.
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			
			__parser.AddParsedSubObject(new LiteralControl("\n\t"));
			
			__BuildControl_Calvanex_TopRight();
			__parser.AddParsedSubObject(Calvanex_TopRight);
			
			__parser.AddParsedSubObject(new LiteralControl("\t\n"));
		}

		private ContentPlaceHolder __BuildControl_Calvanex_TopRight() 
		{
			ContentPlaceHolder __ctrl = this.Calvanex_TopRight = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_TopRight";
            // A page that supplies content but no top-right slot leaves this placeholder empty.
            if(ContentTemplates != null) __Template_Calvanex_TopRight = (ITemplate)ContentTemplates["Calvanex_TopRight"];

            if (__Template_Calvanex_TopRight != null)
            {
                __Template_Calvanex_TopRight.InstantiateIn(__ctrl);
            }

			return __ctrl;
		}

		private void __BuildControl__bctrl_39(System.Web.UI.Control __ctrl) 
		{
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			
			// Here the notification element is a literal child placed ahead of the placeholder.
			// The content slot renders the element and then the page content, with no header
			// extension or wrapping div, and the placeholder is the second child.
			__parser.AddParsedSubObject(new LiteralControl("\n\t<calvanex-notify id=\"notify-calvanex-admin\" zIndex=\"9999\" top=\"20px\" width=\"100%\" margin=\"0 100px\"></calvanex-notify>\n\n\t"));
			
			__BuildControl_Calvanex_Content();
			__parser.AddParsedSubObject(Calvanex_Content);
			
			__parser.AddParsedSubObject(new LiteralControl("\t\n"));
		}

		private ContentPlaceHolder __BuildControl_Calvanex_Content() 
		{
			ContentPlaceHolder __ctrl = this.Calvanex_Content = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Content";
            // A missing Calvanex_Content entry clears any template set through
            // Template_Calvanex_Content, leaving the slot empty apart from the notification
            // element.
            if(ContentTemplates != null) __Template_Calvanex_Content = (ITemplate)ContentTemplates["Calvanex_Content"];

            if (__Template_Calvanex_Content != null)
            {
                __Template_Calvanex_Content.InstantiateIn(__ctrl);
            }

			return __ctrl;
		}

		protected override void FrameworkInitialize() 
		{
			// Base initialization runs first, then the string resource pointer is set, then the
			// tree is built. MasterPageFile and the six slot templates are therefore in place once
			// initialization returns.
			base.FrameworkInitialize();
			SetStringResourcePointer(__stringResource, 0);
			this.__BuildControlTree(this);
		}

    }
}
