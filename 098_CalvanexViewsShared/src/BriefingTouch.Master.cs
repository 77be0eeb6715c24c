/*
 * Builds the fixed HTML shell for briefing pages: a document with lang "ru" whose head holds five
 * meta tags, a favicon link, the shared page title and the layout CSS and JS hooks, and whose body
 * is a single content slot. FrameworkInitialize drives construction by building the control tree,
 * which creates the head and four ContentPlaceHolders and fills each one from the content page's
 * template when one is supplied. The head's render delegate then writes its children by position
 * and interleaves them with Platform and Html calls. Because of that, the order in which the head
 * builder adds children must match the indexes used during rendering.
 */
namespace Calvanex.Views.Shared
{
	using global::System;
	using global::System.Web;
	using global::System.Web.Mvc;
	using global::System.Web.UI;
	using global::System.Web.UI.HtmlControls;
	using global::System.Web.UI.WebControls;
	using global::Calvanex;
	using global::Calvanex.Core.Mvc;
	using global::Calvanex.I18N;
	using global::Calvanex.UI.Helpers;
	using global::System.Web.Security;
	
	
	/// <summary>
	/// The Url, Html and Platform members used while rendering the head come to this class through
	/// inheritance from CalvanexViewMasterPage.
	/// </summary>
	public class BriefingTouchMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage {
        private static bool @__initialized;
		
		private static object @__stringResource;

		/// <summary>
		/// The value is kept in a static field, so a value set through AutoHandlers on one instance
		/// is seen by every instance of this master page in the same application domain.
		/// </summary>
		private static int @__autoHandlers;

        /// <summary>
        /// _bctrl_11 holds the head element, and _bctrl_12 to _bctrl_16 hold its meta tags. Each
        /// builder assigns its field before returning, so the field can be read as soon as that
        /// builder has run.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead _bctrl_11;
		
        protected global::System.Web.UI.HtmlControls.HtmlMeta _bctrl_12;
		
        protected global::System.Web.UI.HtmlControls.HtmlMeta _bctrl_13;
		
        protected global::System.Web.UI.HtmlControls.HtmlMeta _bctrl_14;
		
        protected global::System.Web.UI.HtmlControls.HtmlMeta _bctrl_15;
		
        protected global::System.Web.UI.HtmlControls.HtmlMeta _bctrl_16;
		
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Briefing_Head;
		
		/// <summary>
		/// The template backing fields are set through the public Template_* properties and are
		/// overwritten from ContentTemplates when each placeholder is built, provided
		/// ContentTemplates is not null.
		/// </summary>
		private global::System.Web.UI.ITemplate @__Template_Briefing_Head;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Briefing_Css;
		
		private global::System.Web.UI.ITemplate @__Template_Briefing_Css;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Briefing_Js;
		
		private global::System.Web.UI.ITemplate @__Template_Briefing_Js;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Briefing_Body;
		
		private global::System.Web.UI.ITemplate @__Template_Briefing_Body;
		
        static BriefingTouchMasterPage() {
        }
		
        public BriefingTouchMasterPage() {
            this.AppRelativeVirtualPath = "~/Views/Shared/BriefingTouch.master";
            if (!@__initialized) {
                @__initialized = true;
            }
            // Registering these four names lets content pages declare Content regions for them,
            // because ASP.NET checks a content page's regions against this list.
            global::System.Collections.IList __listOfPlaceHolders = ((global::System.Collections.IList)(this.ContentPlaceHolders));
            __listOfPlaceHolders.Add("briefing_head");
            __listOfPlaceHolders.Add("briefing_css");
            __listOfPlaceHolders.Add("briefing_js");
            __listOfPlaceHolders.Add("briefing_body");
        }
		
		[global::System.ObsoleteAttribute()]
		protected override int AutoHandlers {
            get {
                return BriefingTouchMasterPage.@__autoHandlers;
            }
            set {
                BriefingTouchMasterPage.@__autoHandlers = value;
            }
        }
		
		protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// TemplateInstance.Single marks the template as instantiated once, so controls declared
        /// inside the matching Content block can be reached directly from the content page.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Briefing_Head {
            get {
                return this.@__Template_Briefing_Head;
            }
            set {
                this.@__Template_Briefing_Head = value;
            }
        }
		
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Briefing_Css {
            get {
                return this.@__Template_Briefing_Css;
            }
            set {
                this.@__Template_Briefing_Css = value;
            }
        }
		
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Briefing_Js {
            get {
                return this.@__Template_Briefing_Js;
            }
            set {
                this.@__Template_Briefing_Js = value;
            }
        }
		
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Briefing_Body {
            get {
                return this.@__Template_Briefing_Body;
            }
            set {
                this.@__Template_Briefing_Body = value;
            }
        }
		
		/// <summary>
		/// The cast throws InvalidCastException if Context.Profile is not a DefaultProfile.
		/// </summary>
		protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }


        /// <summary>
        /// The page's top-level children are, in order: the opening literal, the head control, the
        /// body-opening literal, the Briefing_Body placeholder and the closing literal.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Views.Shared.BriefingTouchMasterPage @__ctrl) {
			global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("<!DOCTYPE html>\n<html lang=\"ru\">\n    "));
            // The head is built first so that its meta tags, placeholders and render delegate
            // already exist when it is added to the page.
            this.@__BuildControl__bctrl_11();
            @__parser.AddParsedSubObject(this._bctrl_11);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <body>\n        "));
            this.@__BuildControl_Briefing_Body();
            @__parser.AddParsedSubObject(this.Briefing_Body);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    </body>\n</html>\n\n"));
        }

        /// <summary>
        /// The render delegate replaces the head's default child rendering and addresses children
        /// by the index they were added at. Indexes 0 to 4 are the meta tags _bctrl_12 to
        /// _bctrl_16, 5 is Briefing_Head, 6 is Briefing_Css and 7 is Briefing_Js. Inserting a child
        /// in the builder shifts these indexes, so each one used here would then point at the wrong
        /// control.
        /// </summary>
        private void @__Render__bctrl_11(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(__output);
			parameterContainer.Controls[1].RenderControl(__output);
			parameterContainer.Controls[2].RenderControl(__output);
			parameterContainer.Controls[3].RenderControl(__output);
			parameterContainer.Controls[4].RenderControl(__output);
			__output.Write("<link rel=\"shortcut icon\" href=\"");
			__output.Write(this.Url.Content("~/Content/Images/favicon.ico"));
			__output.Write("\" type=\"image/x-icon\" />\n        ");
 // The title is assigned during head rendering, after the meta tags and favicon link are written
 // and before the Briefing_Head slot renders.
 Page.Title = global::Calvanex.I18N.Shared.PageTitle; 
			parameterContainer.Controls[5].RenderControl(__output);
			this.Platform.RenderExtensions("/briefing/layout/css");
			this.Platform.RenderExtensions("/briefing/layout/css/overrides");
			// Briefing_Css is rendered after both layout CSS extension calls and before
			// RenderCustomStyles is called.
			parameterContainer.Controls[6].RenderControl(__output);
			this.Html.RenderCustomStyles();
			this.Platform.RenderExtensions("/briefing/layout/js");
			this.Platform.RenderExtensions("/qrcode/js");
			// Briefing_Js comes last, after the layout JS and qrcode JS extension calls.
			parameterContainer.Controls[7].RenderControl(__output);
		}

        /// <summary>
        /// The order of the AddParsedSubObject calls below fixes the Controls indexes that
        /// __Render__bctrl_11 relies on: five meta tags first, then the Head, Css and Js
        /// placeholders.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__bctrl_11() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this._bctrl_11 = @__ctrl;
            this.@__BuildControl__bctrl_12();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(this._bctrl_12);
            this.@__BuildControl__bctrl_13();
            @__parser.AddParsedSubObject(this._bctrl_13);
            this.@__BuildControl__bctrl_14();
            @__parser.AddParsedSubObject(this._bctrl_14);
            this.@__BuildControl__bctrl_15();
            @__parser.AddParsedSubObject(this._bctrl_15);
            this.@__BuildControl__bctrl_16();
            @__parser.AddParsedSubObject(this._bctrl_16);
            this.@__BuildControl_Briefing_Head();
            @__parser.AddParsedSubObject(this.Briefing_Head);
            this.@__BuildControl_Briefing_Css();
            @__parser.AddParsedSubObject(this.Briefing_Css);
            this.@__BuildControl_Briefing_Js();
            @__parser.AddParsedSubObject(this.Briefing_Js);
            // Once the delegate is set, the head renders through __Render__bctrl_11 instead of
            // writing its children in sequence.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_11));
            return @__ctrl;
        }
		
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__bctrl_12() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            // HtmlMeta has no charset property, so the charset attribute is written directly
            // through IAttributeAccessor.
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            this._bctrl_12 = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("charset", "UTF-8");
            return @__ctrl;
        }
		
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__bctrl_13() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            this._bctrl_13 = @__ctrl;
            @__ctrl.Content = "IE=Edge";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            return @__ctrl;
        }
		
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__bctrl_14() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            this._bctrl_14 = @__ctrl;
            @__ctrl.Name = "google";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("value", "notranslate");
            return @__ctrl;
        }
		
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__bctrl_15() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            this._bctrl_15 = @__ctrl;
            @__ctrl.Content = "ru";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Language");
            return @__ctrl;
        }
		
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__bctrl_16() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            this._bctrl_16 = @__ctrl;
            // This sets the viewport to the device width at an initial scale of 1.
            @__ctrl.Content = "width=device-width, initial-scale=1";
            @__ctrl.Name = "viewport";
            return @__ctrl;
        }
		
        /// <summary>
        /// Creates the Briefing_Head slot and, when the content page supplied a template for it,
        /// instantiates that template's controls inside the slot.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Head() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Head = @__ctrl;
            @__ctrl.ID = "Briefing_Head";
            // When ContentTemplates is null, the template field keeps any value set through
            // Template_Briefing_Head. Otherwise the lookup result replaces it, even when that
            // result is null.
            if ((this.ContentTemplates != null)) {
                this.@__Template_Briefing_Head = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Head"]));
            }
            // With no template, the placeholder stays empty and renders nothing at index 5 of the
            // head.
            if ((this.@__Template_Briefing_Head != null)) {
                this.@__Template_Briefing_Head.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
		
        /// <summary>
        /// Follows the same steps as the Briefing_Head builder, keyed by "Briefing_Css", and its
        /// result becomes index 6 of the head.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Css() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Css = @__ctrl;
            @__ctrl.ID = "Briefing_Css";
            if ((this.ContentTemplates != null)) {
                this.@__Template_Briefing_Css = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Css"]));
            }
            if ((this.@__Template_Briefing_Css != null)) {
                this.@__Template_Briefing_Css.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
		
        /// <summary>
        /// Follows the same steps as the Briefing_Head builder, keyed by "Briefing_Js", and its
        /// result becomes index 7 of the head.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Js() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Js = @__ctrl;
            @__ctrl.ID = "Briefing_Js";
            if ((this.ContentTemplates != null)) {
                this.@__Template_Briefing_Js = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Js"]));
            }
            if ((this.@__Template_Briefing_Js != null)) {
                this.@__Template_Briefing_Js.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
		
        /// <summary>
        /// Follows the same steps as the Briefing_Head builder, keyed by "Briefing_Body", but its
        /// result goes into the page body rather than the head.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Body() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Body = @__ctrl;
            @__ctrl.ID = "Briefing_Body";
            if ((this.ContentTemplates != null)) {
                this.@__Template_Briefing_Body = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Body"]));
            }
            if ((this.@__Template_Briefing_Body != null)) {
                this.@__Template_Briefing_Body.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
		
		/// <summary>
		/// The base initialization runs first, then the string resource pointer is set, and the
		/// control tree is built last, so the placeholders are created once ContentTemplates can be
		/// read.
		/// </summary>
		protected override void FrameworkInitialize() {
			base.FrameworkInitialize();
			this.SetStringResourcePointer(__stringResource, 0);
			this.@__BuildControlTree(this);
		}
	}
}
