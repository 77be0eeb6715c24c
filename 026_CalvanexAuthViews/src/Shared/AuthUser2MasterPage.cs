/*
 * Lays out a popup sign-in page by nesting it inside Popup.master. FrameworkInitialize builds the
 * control tree: it points this master at its parent and registers one template for each parent
 * slot. When the parent instantiates one of those templates, the matching builder creates this
 * master's own placeholder, fills it from the content page's template of the same name, and nests
 * it in the parent's slot. The script and body slots use render delegates that write fixed markup
 * and platform extensions around the placeholder. The head and CSS slots wrap the placeholder in
 * literal controls instead.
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
    ///用户登陆布局母版(popup)
    /// </summary>
    public class AuthUser2MasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage
    {
        public AuthUser2MasterPage()
        {
            // Relative URLs used by this control resolve against the location of the .master file.
            this.AppRelativeVirtualPath = "~/Views/Shared/AuthUser2.master";
            if (!__initialized) 
            {
                __initialized = true;
            }
			// These are the lower-case IDs of the slots a content page may fill. A Content control
			// whose ContentPlaceHolderID is not in this list is rejected by the page framework.
			IList __contentPlaceHolders = this.ContentPlaceHolders;
			__contentPlaceHolders.Add("calvanex_head");
			__contentPlaceHolders.Add("calvanex_js");
			__contentPlaceHolders.Add("calvanex_css");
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
        /// This field is assigned only by __BuildControl_Calvanex_Head, so it stays null until the
        /// parent instantiates the head template.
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

        protected ContentPlaceHolder Calvanex_Content;
        
        private ITemplate __Template_Calvanex_Content;

		[TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Content
        { 
            get => __Template_Calvanex_Content;
            set => __Template_Calvanex_Content = value;
        }

        /// <summary>
        /// The cast throws if the request's profile is not a DefaultProfile, and yields null when
        /// Context.Profile is null.
        /// </summary>
        protected DefaultProfile Profile => (DefaultProfile)this.Context.Profile;

		/// <summary>
		/// These fields are static, so every instance of this master in the application domain
		/// shares them.
		/// </summary>
		static bool __initialized;
		static object __stringResource;
		static int __autoHandlers;

		private void __BuildControlTree(AuthUser2MasterPage __ctrl) 
		{
			// This layout is nested inside Popup.master. Page content is handed to the parent's
			// Calvanex_Body placeholder, not to one named Calvanex_Content, so the parent must
			// expose Calvanex_Body.
			__ctrl.MasterPageFile = "~/Views/Shared/Popup.master";
			// The keys name the parent's slots. Each builder runs only when the parent
			// instantiates that slot, so this master's placeholders are created at that point, not
			// during this method.
			AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(this.__BuildControl__bctrl_41));
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
			AddContentTemplate("Calvanex_Js", new CompiledTemplateBuilder(this.__BuildControl__bctrl_42));
			__parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
			AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(this.__BuildControl__bctrl_43));
			__parser.AddParsedSubObject(new LiteralControl("\t\n\n\n"));
			AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(this.__BuildControl__bctrl_44));
		}

		private void __BuildControl__bctrl_41(System.Web.UI.Control __ctrl) 
		{
			// The children are added in order as whitespace literal, head placeholder, whitespace
			// literal.
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			
			__parser.AddParsedSubObject(new LiteralControl("\n    "));
			
			// This call must come before the next line, which adds the field it assigns; in the
			// other order the field would still be null when added.
			__BuildControl_Calvanex_Head();
			__parser.AddParsedSubObject(Calvanex_Head);
			
			__parser.AddParsedSubObject(new LiteralControl("\t\n"));
		}

		private ContentPlaceHolder __BuildControl_Calvanex_Head() 
		{
			ContentPlaceHolder __ctrl = this.Calvanex_Head = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Head";
            if(ContentTemplates != null) __Template_Calvanex_Head = (ITemplate)ContentTemplates["Calvanex_Head"];

            if (__Template_Calvanex_Head != null)
            {
                __Template_Calvanex_Head.InstantiateIn(__ctrl);
            }

			return __ctrl;
		}

		private void __BuildControl__bctrl_42(System.Web.UI.Control __ctrl) 
		{
			// No literals are added here. The whitespace and the platform script extensions are
			// written by the render delegate instead.
			__BuildControl_Calvanex_Js();
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(Calvanex_Js);
			
			// Once a render delegate is set, the container renders through __Render__bctrl_42
			// rather than rendering its children in turn. The placeholder therefore appears only
			// where that method renders it.
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_42));
		}
		
		private void __Render__bctrl_42(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) 
		{
			__output.Write("\n\t");
			// Shared web components first, then the sign-in scripts, then the page's own scripts.
			Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/olimpoks-webcomponents");
			
			Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/auth-user/js");
			
			// Controls[0] is the Calvanex_Js placeholder, the only child added in
			// __BuildControl__bctrl_42.
			parameterContainer.Controls[0].RenderControl(__output);
			__output.Write("\t\n");
		}

		private ContentPlaceHolder __BuildControl_Calvanex_Js() 
		{
			ContentPlaceHolder __ctrl = this.Calvanex_Js = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Js";
            if(ContentTemplates != null) __Template_Calvanex_Js = (ITemplate)ContentTemplates["Calvanex_Js"];

            if (__Template_Calvanex_Js != null)
            {
                __Template_Calvanex_Js.InstantiateIn(__ctrl);
            }

			return __ctrl;
		}

		private void __BuildControl__bctrl_43(System.Web.UI.Control __ctrl) 
		{
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			
			// The reset rule uses !important, so CSS the page puts in Calvanex_Css can override it
			// only with !important as well. At equal specificity, the page rule wins because it
			// comes later.
			__parser.AddParsedSubObject(new LiteralControl("\n    <style>\n        body {\n            padding: 0 !important;\n            min-width: 0 !important;\n        }\n    </style>\n    \n    "));
			
			// The page's CSS slot is built after the reset literal is added, so its styles follow
			// the reset in the output.
			__BuildControl_Calvanex_Css();
			__parser.AddParsedSubObject(Calvanex_Css);
			
			__parser.AddParsedSubObject(new LiteralControl("\n"));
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

		private void __BuildControl__bctrl_44(System.Web.UI.Control __ctrl) 
		{
			// The content placeholder must exist before it is added as the container's only child,
			// which __Render__bctrl_44 relies on.
			__BuildControl_Calvanex_Content();
			IParserAccessor __parser = ((IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(Calvanex_Content);
			
			// Body output is fixed by __Render__bctrl_44 in this order: notification element,
			// simple header extension, then page content inside a div.
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_44));
		}
		
		private void __Render__bctrl_44(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) 
		{
			// The notification element is written before anything else in the body slot, with
			// fixed id, stacking, position and width attributes.
			__output.Write("\n    <calvanex-notify id=\"notify-calvanex-admin\" zIndex=\"9999\" top=\"20px\" width=\"100%\" margin=\"0 100px\"></calvanex-notify>\n    ");
			Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/layout/simple-header");
			__output.Write("<div>\n        ");
			// Controls[0] is the Calvanex_Content placeholder, the only child added in
			// __BuildControl__bctrl_44.
			parameterContainer.Controls[0].RenderControl(__output);
			__output.Write("\n    </div>\n");
		}

		private ContentPlaceHolder __BuildControl_Calvanex_Content() 
		{
			// The new placeholder is stored in the field and also returned. Callers here use the
			// field, so the assignment is what matters.
			ContentPlaceHolder __ctrl = this.Calvanex_Content = new System.Web.UI.WebControls.ContentPlaceHolder();
			__ctrl.TemplateControl = this;
			__ctrl.ID = "Calvanex_Content";
            // If ContentTemplates exists but has no entry for this slot, the slot is left empty,
            // overriding any template set through Template_Calvanex_Content.
            if(ContentTemplates != null) __Template_Calvanex_Content = (ITemplate)ContentTemplates["Calvanex_Content"];

            if (__Template_Calvanex_Content != null)
            {
                __Template_Calvanex_Content.InstantiateIn(__ctrl);
            }

			return __ctrl;
		}

		protected override void FrameworkInitialize() 
		{
			base.FrameworkInitialize();
			// Base initialization runs first, then the string resource pointer is set, then the
			// tree is built. This puts MasterPageFile and the slot templates in place during
			// initialization.
			SetStringResourcePointer(__stringResource, 0);
			this.__BuildControlTree(this);
		}

    }
}
