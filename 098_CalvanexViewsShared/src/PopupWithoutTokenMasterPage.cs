/*
 * Builds the control tree of a standalone popup master page and writes its whole HTML document.
 * The constructor registers six content slot names, and FrameworkInitialize then calls
 * __BuildControlTree. That method emits the doctype and html shell, the head control, and the
 * Calvanex_Warning and Calvanex_Body slots. The head is an HtmlHead whose six children (two meta
 * tags and four slots) are written by __Render__bctrl_57, mixed with inline markup at fixed
 * points, so its child indices and the head's build order must stay in step. Each slot builder
 * fills its ContentPlaceHolder from the content page's matching template, if there is one.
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
	/// Calvanex\Views\Shared\PopupWithoutToken.master
	/// </summary>
	public class PopupWithoutTokenMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage {
		
		/// <summary>
		/// Static, so one value is shared by every instance in the app domain; the constructor sets
		/// it on the first construction and nothing in this class reads it afterwards.
		/// </summary>
		private static bool __initialized;
		
		/// <summary>
		/// Handed, with offset 0, to SetStringResourcePointer in FrameworkInitialize.
		/// </summary>
		private static object __stringResource;
		
		/// <summary>
		/// Backing store for AutoHandlers; because it is static, a value written through one
		/// instance is seen by all instances of this master page.
		/// </summary>
		private static int __autoHandlers;
		
		/// <summary>
		/// The page head, built by __BuildControl__bctrl_57 and written by __Render__bctrl_57 in
		/// place of its default child-by-child rendering.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlHead _bctrl_57;
		
		/// <summary>
		/// The charset meta tag, which is child 0 of the head.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlMeta _bctrl_58;
		
		/// <summary>
		/// The viewport meta tag, which is child 1 of the head.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlMeta _bctrl_59;
		
		/// <summary>
		/// InitMetas, Head, Css and Js are children 2 to 5 of the head, in that order; Warning and
		/// Body are placed in the body instead.
		/// </summary>
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_InitMetas;
		
		/// <summary>
		/// The template chosen for the slot, taken from ContentTemplates or from the public
		/// property; when it is null the slot stays empty.
		/// </summary>
		private System.Web.UI.ITemplate __Template_Calvanex_InitMetas;
		
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Head;
		
		private System.Web.UI.ITemplate __Template_Calvanex_Head;
		
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Css;
		
		private System.Web.UI.ITemplate __Template_Calvanex_Css;
		
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Js;
		
		private System.Web.UI.ITemplate __Template_Calvanex_Js;
		
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Warning;
		
		private System.Web.UI.ITemplate __Template_Calvanex_Warning;
		
		protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Body;
		
		private System.Web.UI.ITemplate __Template_Calvanex_Body;
		
		/// <summary>
		/// Only sets the virtual path and registers slot names; no controls exist until
		/// FrameworkInitialize builds the tree.
		/// </summary>
		public PopupWithoutTokenMasterPage() {
			this.AppRelativeVirtualPath = "~/Views/Shared/PopupWithoutToken.master";
			if ((global::Calvanex.Views.Shared.PopupWithoutTokenMasterPage.__initialized == false)) {
				global::Calvanex.Views.Shared.PopupWithoutTokenMasterPage.__initialized = true;
			}
			// Names are registered in lower case, one for each ContentPlaceHolder built in this
			// class; a new slot needs its name added here as well as a builder and a place in the
			// tree.
			System.Collections.IList __parser = this.ContentPlaceHolders;
			__parser.Add("calvanex_initmetas");
			__parser.Add("calvanex_head");
			__parser.Add("calvanex_css");
			__parser.Add("calvanex_js");
			__parser.Add("calvanex_warning");
			__parser.Add("calvanex_body");
		}
		
		/// <summary>
		/// Reads and writes the static __autoHandlers, so the value is shared across instances
		/// rather than kept per page.
		/// </summary>
		[System.ObsoleteAttribute()]
		protected override int AutoHandlers {
			get {
				return global::Calvanex.Views.Shared.PopupWithoutTokenMasterPage.__autoHandlers;
			}
			set {
				global::Calvanex.Views.Shared.PopupWithoutTokenMasterPage.__autoHandlers = value;
			}
		}
		
		/// <summary>
		/// Shortcut to the HttpApplication of the current request's Context.
		/// </summary>
		protected System.Web.HttpApplication ApplicationInstance {
			get {
				return this.Context.ApplicationInstance;
			}
		}
		
		/// <summary>
		/// Single instancing means the template is instantiated once, so its controls can be
		/// reached directly by ID. A value set here only takes effect if it is set before the slot
		/// builder runs in FrameworkInitialize, because InstantiateIn is called only there. The
		/// other five template properties work the same way.
		/// </summary>
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_InitMetas {
			get {
				return this.__Template_Calvanex_InitMetas;
			}
			set {
				this.__Template_Calvanex_InitMetas = value;
			}
		}
		
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Head {
			get {
				return this.__Template_Calvanex_Head;
			}
			set {
				this.__Template_Calvanex_Head = value;
			}
		}
		
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Css {
			get {
				return this.__Template_Calvanex_Css;
			}
			set {
				this.__Template_Calvanex_Css = value;
			}
		}
		
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Js {
			get {
				return this.__Template_Calvanex_Js;
			}
			set {
				this.__Template_Calvanex_Js = value;
			}
		}
		
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Warning {
			get {
				return this.__Template_Calvanex_Warning;
			}
			set {
				this.__Template_Calvanex_Warning = value;
			}
		}
		
		[System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
		[System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
		public virtual System.Web.UI.ITemplate Template_Calvanex_Body {
			get {
				return this.__Template_Calvanex_Body;
			}
			set {
				this.__Template_Calvanex_Body = value;
			}
		}
		
		/// <summary>
		/// A hard cast: it throws InvalidCastException if the configured profile is not a
		/// DefaultProfile.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile {
			get {
				return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}
		
		/// <summary>
		/// Adds the top-level children in document order: the doctype and opening html, then the
		/// head, then the body with the Warning slot, then a wrapper div holding the Body slot.
		/// Warning therefore renders inside body but outside the wrapper div. Each builder call
		/// must run before the AddParsedSubObject that uses its field, because the field stays null
		/// until the builder assigns it.
		/// </summary>
		private void __BuildControlTree(global::Calvanex.Views.Shared.PopupWithoutTokenMasterPage __ctrl) {
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<!DOCTYPE html>\n<html>\n    "));
			this.__BuildControl__bctrl_57();
			__parser.AddParsedSubObject(this._bctrl_57);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <body >\n        "));
			this.__BuildControl_Calvanex_Warning();
			__parser.AddParsedSubObject(this.Calvanex_Warning);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n        <div class=\"wrapper\">\n            "));
			this.__BuildControl_Calvanex_Body();
			__parser.AddParsedSubObject(this.Calvanex_Body);
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n        </div>\n    </body>\n</html>"));
		}
		
		/// <summary>
		/// Replaces the head's default rendering, so a child is written only where Controls[i] is
		/// referenced here; indices 0 to 5 must match the add order in __BuildControl__bctrl_57.
		/// Output order is: charset, viewport, InitMetas slot, X-UA-Compatible meta, favicon, Head
		/// slot, css extensions, font styles, Css slot, RenderLmsStyles, culture script, js
		/// extensions, jQuery UI localization script, Js slot.
		/// </summary>
		private void __Render__bctrl_57(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
			parameterContainer.Controls[0].RenderControl(__output);
			parameterContainer.Controls[1].RenderControl(__output);
			// The value is stored in ViewData before the InitMetas slot renders, so a content
			// page's InitMetas content can replace or remove it. The meta tag below uses whatever
			// value remains and is skipped if the value is null.
			this.ViewContext.ViewData["X-UA-Compatible"] = "IE=10; IE=9; IE=8; IE=7; IE=EDGE";

			parameterContainer.Controls[2].RenderControl(__output);
			if ((this.ViewContext.ViewData["X-UA-Compatible"] != null)) {

				__output.Write("<meta http-equiv=\"X-UA-Compatible\" content=\"");

				__output.Write(this.ViewContext.ViewData["X-UA-Compatible"]);

				__output.Write("\" />\n        ");
			}

			// Url.Content resolves the ~ against the application root; for an application mounted
			// at /portal this writes /portal/Content/Images/favicon.ico.
			__output.Write("<link rel=\"shortcut icon\" href=\"");

			__output.Write(this.Url.Content("~/Content/Images/favicon.ico"));

			__output.Write("\" type=\"image/x-icon\" />\n        \n        ");

			parameterContainer.Controls[3].RenderControl(__output);

			this.Platform.RenderExtensions("/calvanex/layout/css");

			// These font URLs start at the site root and do not pass through Url.Content, so
			// unlike the favicon they do not follow the application's virtual path.
			__output.Write("<style>\n            /* roboto-regular - latin_cyrillic */\n            @font-face {\n                font-family: \'Roboto\';\n                font-style: normal;\n                font-weight: 400;\n                src: url(\'/Content/roboto-v29-latin_cyrillic-regular.eot\'); /* IE9 Compat Modes */\n                src:\n                    url(\'/Content/roboto-v29-latin_cyrillic-regular.eot?#iefix\') format(\'embedded-opentype\'), /* IE6-IE8 */\n                    url(\'/Content/roboto-v29-latin_cyrillic-regular.woff2\') format(\'woff2\'), /* Super Modern Browsers */\n                    url(\'/Content/roboto-v29-latin_cyrillic-regular.woff\') format(\'woff\'), /* Modern Browsers */\n                    url(\'/Content/roboto-v29-latin_cyrillic-regular.ttf\') format(\'truetype\'), /* Safari, Android, iOS */\n                    url(\'/Content/roboto-v29-latin_cyrillic-regular.svg#Roboto\') format(\'svg\'); /* Legacy iOS */\n            }\n\n            /* roboto-500 - latin_cyrillic */\n            @font-face {\n                font-family: \'Roboto\';\n                font-style: normal;\n                font-weight: 500;\n                src: url(\'/Content/roboto-v29-latin_cyrillic-500.eot\'); /* IE9 Compat Modes */\n                src: \n                    url(\'/Content/roboto-v29-latin_cyrillic-500.eot?#iefix\') format(\'embedded-opentype\'), /* IE6-IE8 */\n                    url(\'/Content/roboto-v29-latin_cyrillic-500.woff2\') format(\'woff2\'), /* Super Modern Browsers */\n                    url(\'/Content/roboto-v29-latin_cyrillic-500.woff\') format(\'woff\'), /* Modern Browsers */\n                    url(\'/Content/roboto-v29-latin_cyrillic-500.ttf\') format(\'truetype\'), /* Safari, Android, iOS */\n                    url(\'/Content/roboto-v29-latin_cyrillic-500.svg#Roboto\') format(\'svg\'); /* Legacy iOS */\n            }\n\n            /* roboto-500italic - latin_cyrillic */\n            @font-face {\n                font-family: \'Roboto\';\n                font-style: italic;\n                font-weight: 500;\n                src: url(\'/Content/roboto-v29-latin_cyrillic-500italic.eot\'); /* IE9 Compat Modes */\n                src: \n                    url(\'/Content/roboto-v29-latin_cyrillic-500italic.eot?#iefix\') format(\'embedded-opentype\'), /* IE6-IE8 */\n                    url(\'/Content/roboto-v29-latin_cyrillic-500italic.woff2\') format(\'woff2\'), /* Super Modern Browsers */\n                    url(\'/Content/roboto-v29-latin_cyrillic-500italic.woff\') format(\'woff\'), /* Modern Browsers */\n                    url(\'/Content/roboto-v29-latin_cyrillic-500italic.ttf\') format(\'truetype\'), /* Safari, Android, iOS */\n                    url(\'/Content/roboto-v29-latin_cyrillic-500italic.svg#Roboto\') format(\'svg\'); /* Legacy iOS */\n            }\n\n            /* roboto-700 - latin_cyrillic */\n            @font-face {\n                font-family: \'Roboto\';\n                font-style: normal;\n                font-weight: 700;\n                src: url(\'/Content/roboto-v29-latin_cyrillic-700.eot\'); /* IE9 Compat Modes */\n                src:\n                    url(\'/Content/roboto-v29-latin_cyrillic-700.eot?#iefix\') format(\'embedded-opentype\'), /* IE6-IE8 */\n                    url(\'/Content/roboto-v29-latin_cyrillic-700.woff2\') format(\'woff2\'), /* Super Modern Browsers */\n                    url(\'/Content/roboto-v29-latin_cyrillic-700.woff\') format(\'woff\'), /* Modern Browsers */\n                    url(\'/Content/roboto-v29-latin_cyrillic-700.ttf\') format(\'truetype\'), /* Safari, Android, iOS */\n                    url(\'/Content/roboto-v29-latin_cyrillic-700.svg#Roboto\') format(\'svg\'); /* Legacy iOS */\n            }\n\n            /* roboto-700italic - latin_cyrillic */\n            @font-face {\n                font-family: \'Roboto\';\n                font-style: italic;\n                font-weight: 700;\n                src: url(\'/Content/roboto-v29-latin_cyrillic-700italic.eot\'); /* IE9 Compat Modes */\n                src: \n                    url(\'/Content/roboto-v29-latin_cyrillic-700italic.eot?#iefix\') format(\'embedded-opentype\'), /* IE6-IE8 */\n                    url(\'/Content/roboto-v29-latin_cyrillic-700italic.woff2\') format(\'woff2\'), /* Super Modern Browsers */\n                    url(\'/Content/roboto-v29-latin_cyrillic-700italic.woff\') format(\'woff\'), /* Modern Browsers */\n                    url(\'/Content/roboto-v29-latin_cyrillic-700italic.ttf\') format(\'truetype\'), /* Safari, Android, iOS */\n                    url(\'/Content/roboto-v29-latin_cyrillic-700italic.svg#Roboto\') format(\'svg\'); /* Legacy iOS */\n            }\n        </style>\n        ");

			parameterContainer.Controls[4].RenderControl(__output);
			// Called with the Html helper and no writer, between the content page's Css slot and
			// the culture script.
			global::Calvanex.Helpers.LmsCssHelper.RenderLmsStyles(Html);

			// Writes the request thread's culture name into a global script variable; for example,
			// a culture of ru-RU gives window.currentCultureName = 'ru-RU'.
			__output.Write("<script type=\"text/javascript\">\n            window.currentCultureName = \'");

			__output.Write(global::System.Threading.Thread.CurrentThread.CurrentCulture.Name);

			__output.Write("\';\n        </script>\n        ");

			Platform.RenderExtensions("/calvanex/layout/js");

			// The tag is emitted only when the localized script path is neither null nor
			// whitespace-only. The path goes through Url.Content, so an app-relative ~/ path is
			// resolved.
			if ((string.IsNullOrWhiteSpace(global::Calvanex.I18N.Calvanex.Shared.JQueryUILocalizationScript) == false)) {

				__output.Write("<script type=\"text/javascript\" src=\"");

				__output.Write(this.Url.Content(global::Calvanex.I18N.Calvanex.Shared.JQueryUILocalizationScript));

				__output.Write("\"></script>\n        ");
			}

			// The content page's Js slot renders last in the head, after every layout script above
			// it.
			parameterContainer.Controls[5].RenderControl(__output);
		}
		
		/// <summary>
		/// Creates the HtmlHead with the tag name head, builds its two meta tags and four slots,
		/// then adds them as children and attaches __Render__bctrl_57 as the head's renderer.
		/// </summary>
		private global::System.Web.UI.HtmlControls.HtmlHead __BuildControl__bctrl_57() {
			global::System.Web.UI.HtmlControls.HtmlHead __ctrl = new System.Web.UI.HtmlControls.HtmlHead(@"head");
			this._bctrl_57 = __ctrl;
			// 
			// _bctrl_58
			// 
			this.__BuildControl__bctrl_58();
			// 
			// _bctrl_59
			// 
			this.__BuildControl__bctrl_59();
			// 
			// Calvanex_InitMetas
			// 
			this.__BuildControl_Calvanex_InitMetas();
			// 
			// Calvanex_Head
			// 
			this.__BuildControl_Calvanex_Head();
			// 
			// Calvanex_Css
			// 
			this.__BuildControl_Calvanex_Css();
			// 
			// Calvanex_Js
			// 
			this.__BuildControl_Calvanex_Js();
			// The add order below sets the Controls indices that __Render__bctrl_57 reads;
			// reordering a child or inserting a new one shifts every later index.
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			__parser.AddParsedSubObject(this._bctrl_58);
			__parser.AddParsedSubObject(this._bctrl_59);
			__parser.AddParsedSubObject(this.Calvanex_InitMetas);
			__parser.AddParsedSubObject(this.Calvanex_Head);
			__parser.AddParsedSubObject(this.Calvanex_Css);
			__parser.AddParsedSubObject(this.Calvanex_Js);
			// 
			// __ctrl
			// 
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_57));
			return __ctrl;
		}
		
		private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__bctrl_58() {
			global::System.Web.UI.HtmlControls.HtmlMeta __ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
			this._bctrl_58 = __ctrl;
			System.Web.UI.IAttributeAccessor __tmp = ((System.Web.UI.IAttributeAccessor)(__ctrl));
			// HtmlMeta has no charset property, so the attribute is set through
			// IAttributeAccessor.
			__tmp.SetAttribute("charset", "utf-8");
			return __ctrl;
		}
		
		private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__bctrl_59() {
			global::System.Web.UI.HtmlControls.HtmlMeta __ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
			this._bctrl_59 = __ctrl;
			// Minimum, maximum and initial scale are all 1 and user-scalable is off, so the user
			// cannot zoom the popup.
			__ctrl.Content = "user-scalable=no, initial-scale=1, maximum-scale=1, minimum-scale=1, width=device-width," +
				" height=device-height";
			__ctrl.Name = "viewport";
			return __ctrl;
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_InitMetas() {
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_InitMetas = __ctrl;
			__ctrl.ID = "Calvanex_InitMetas";
			// ContentTemplates is null when no content page is attached. The slot then keeps any
			// template set through Template_Calvanex_InitMetas, or stays empty. The other slot
			// builders follow the same rule.
			if ((this.ContentTemplates != null)) {
				// A content page with no Content for this slot makes the lookup return null, which
				// also overwrites any template set earlier through the property.
				this.__Template_Calvanex_InitMetas = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_InitMetas"]));
			}
			if ((this.__Template_Calvanex_InitMetas != null)) {
				// InstantiateIn adds the template's controls as children of the slot, which is how
				// the content page's markup ends up inside this layout.
				this.__Template_Calvanex_InitMetas.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Head() {
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Head = __ctrl;
			__ctrl.ID = "Calvanex_Head";
			if ((this.ContentTemplates != null)) {
				this.__Template_Calvanex_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Head"]));
			}
			if ((this.__Template_Calvanex_Head != null)) {
				this.__Template_Calvanex_Head.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Css() {
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Css = __ctrl;
			__ctrl.ID = "Calvanex_Css";
			if ((this.ContentTemplates != null)) {
				this.__Template_Calvanex_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Css"]));
			}
			if ((this.__Template_Calvanex_Css != null)) {
				this.__Template_Calvanex_Css.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Js() {
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Js = __ctrl;
			__ctrl.ID = "Calvanex_Js";
			if ((this.ContentTemplates != null)) {
				this.__Template_Calvanex_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Js"]));
			}
			if ((this.__Template_Calvanex_Js != null)) {
				this.__Template_Calvanex_Js.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Warning() {
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Warning = __ctrl;
			__ctrl.ID = "Calvanex_Warning";
			if ((this.ContentTemplates != null)) {
				this.__Template_Calvanex_Warning = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Warning"]));
			}
			if ((this.__Template_Calvanex_Warning != null)) {
				this.__Template_Calvanex_Warning.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Body() {
			global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
			this.Calvanex_Body = __ctrl;
			__ctrl.ID = "Calvanex_Body";
			if ((this.ContentTemplates != null)) {
				this.__Template_Calvanex_Body = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Body"]));
			}
			if ((this.__Template_Calvanex_Body != null)) {
				this.__Template_Calvanex_Body.InstantiateIn(__ctrl);
			}
			return __ctrl;
		}
		
		/// <summary>
		/// Runs the base setup first, then builds the whole tree. The slot builders read
		/// ContentTemplates at this point, so content templates must be in place before this method
		/// runs.
		/// </summary>
		protected override void FrameworkInitialize() {
			base.FrameworkInitialize();
			base.SetStringResourcePointer(global::Calvanex.Views.Shared.PopupWithoutTokenMasterPage.__stringResource, 0);
			this.__BuildControlTree(this);
		}
	}
}
