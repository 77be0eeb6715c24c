/*
 * Builds the outermost HTML shell that other master pages in this namespace nest into. The
 * document is Russian-language. Its head holds four fixed meta tags, a favicon, platform CSS and
 * script extensions, and three content slots. Its body wraps a single slot in a wrapper div.
 * FrameworkInitialize calls __InitializeControl, which assembles the control tree for each
 * instance. The head control gets __Render__control8 as its render delegate, so head output
 * follows that method's fixed sequence instead of plain child order. Each slot is filled from
 * ContentTemplates under the slot's ID; a child master such as SimpleLayoutMasterPage registers
 * those templates with AddContentTemplate.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Calvanex.Core.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.Routing;

namespace Calvanex.Views.Shared
{
	public class PopupMasterPage : CalvanexViewMasterPage
	{
        /// <summary>
        /// The value lives in a static field, so setting it through any instance changes it for
        /// every instance of this master page.
        /// </summary>
        [global::System.Obsolete]
        protected override Int32 AutoHandlers { get {  return __autoHandlers; } set {  __autoHandlers = value; } }
        protected global::System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        /// <summary>
        /// Set by __BuildControl_Calvanex_Head while the tree is built, so it is null until
        /// FrameworkInitialize has run.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Head;
        private global::System.Web.UI.ITemplate __Template_Calvanex_Head;
        /// <summary>
        /// TemplateInstance.Single lets controls inside the template be reached directly.
        /// __BuildControl_Calvanex_Head overwrites the backing field whenever ContentTemplates is
        /// non-null, so a value assigned here survives only when that dictionary is null.
        /// </summary>
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Head { get { return this.__Template_Calvanex_Head; } set { this.__Template_Calvanex_Head = value; } }

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Css;
        private global::System.Web.UI.ITemplate __Template_Calvanex_Css;
        /// <summary>
        /// Same pattern as Template_Calvanex_Head, for the Calvanex_Css slot in the head.
        /// </summary>
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Css { get { return this.__Template_Calvanex_Css; } set { this.__Template_Calvanex_Css = value; } }

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Js;
        private global::System.Web.UI.ITemplate __Template_Calvanex_Js;
        /// <summary>
        /// Same pattern as Template_Calvanex_Head, for the Calvanex_Js slot, the last child of the
        /// head.
        /// </summary>
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Js { get { return this.__Template_Calvanex_Js; } set { this.__Template_Calvanex_Js = value; } }

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Body;
        private global::System.Web.UI.ITemplate __Template_Calvanex_Body;
        /// <summary>
        /// Same pattern as Template_Calvanex_Head, for the Calvanex_Body slot inside the wrapper
        /// div.
        /// </summary>
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Body { get { return this.__Template_Calvanex_Body; } set { this.__Template_Calvanex_Body = value; } }

        /// <summary>
        /// An explicit cast: a configured profile of another type throws InvalidCastException,
        /// while a null Context.Profile yields null.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// The virtual path ties this type to Popup.master, the file SimpleLayoutMasterPage names
        /// as its MasterPageFile.
        /// </summary>
        public PopupMasterPage()
		{
			this.AppRelativeVirtualPath = "~/Views/Shared/Popup.master";
			if (!__initialized)
			{
				__initialized = true;
			}
			// The four lowercase names registered here are the slots that content pages and child
			// masters may fill. The build methods use the mixed-case IDs, e.g. "calvanex_head"
			// here against ID "Calvanex_Head".
			global::System.Collections.IList contentPlaceHolders = this.ContentPlaceHolders;
			contentPlaceHolders.Add("calvanex_head");
			contentPlaceHolders.Add("calvanex_css");
			contentPlaceHolders.Add("calvanex_js");
			contentPlaceHolders.Add("calvanex_body");
		}
		/// <summary>
		/// Builds the page in document order: the doctype and opening html as literal text, the
		/// head control, the body and wrapper opening, the Calvanex_Body slot, then the closing
		/// tags. The literals and controls must stay in this order because together they form one
		/// HTML document.
		/// </summary>
		private void __InitializeControl(global::System.Web.UI.Control @__ctrl, object __stringResource, int @__autoHandlers)
		{
			((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("<!DOCTYPE html>\n<html lang=\"ru\">\n\t"));
			// The head must be built first; that call stores it in _control8, which the next line
			// adds.
			this.__BuildControl__control8();
			((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this._control8);
			((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t<body>\n\t\t<div class=\"wrapper\">\n\t\t\t"));
			// Under SimpleLayoutMasterPage, the template found here is __BuildControl__control17,
			// which supplies the status, header, main and footer sections.
			this.__BuildControl_Calvanex_Body(@__ctrl);
			((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.Calvanex_Body);
			((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t\t</div>\n\t</body>\n</html>\n"));
		}

        /// <summary>
        /// Writes the head's children by position. The indices must match the order in which
        /// __BuildControl__control8 adds them: 0–3 are the four meta tags, 4 is Calvanex_Head, 5 is
        /// Calvanex_Css and 6 is Calvanex_Js. Adding or reordering a child there shifts every later
        /// index.
        /// </summary>
        private void __Render__control8(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            parameterContainer.Controls[0].RenderControl(__w);
            parameterContainer.Controls[1].RenderControl(__w);
            parameterContainer.Controls[2].RenderControl(__w);
            parameterContainer.Controls[3].RenderControl(__w);
            // Url.Content resolves the app-relative favicon path against the application root, so
            // the link works at any URL depth.
            __w.Write("<link rel=\"shortcut icon\" href=\"");
            __w.Write(Url.Content("~/Content/Images/favicon.ico"));
            __w.Write("\" type=\"image/x-icon\" />\n\t\t\n        ");
            // Assigned mid-render, after the meta tags are written and before the Calvanex_Head
            // slot renders.
            Page.Title = Calvanex.I18N.Shared.PageTitle;

            parameterContainer.Controls[4].RenderControl(__w);
            // RenderExtensions gets Platform and an extension path but not the writer __w, so that
            // helper decides where its output goes. The base CSS path is called before the
            // overrides path.
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(Platform, "/calvanex/layout/css");

            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(Platform, "/calvanex/layout/css/overrides");


            parameterContainer.Controls[5].RenderControl(__w);
            // Custom styles come after the Calvanex_Css slot, so they follow any CSS that pages
            // supply through that slot.
            Calvanex.UI.Helpers.StyleHelpers.RenderCustomStyles(Html);

            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(Platform, "/calvanex/layout/js");

            // The datepicker localization script tag is written only when the localized value is
            // non-blank. A null, empty or whitespace value writes nothing.
            if (!string.IsNullOrWhiteSpace(Calvanex.I18N.Shared.JQueryUIDatePickerLocalizationScript))
            {

                __w.Write("<script type=\"text/javascript\" src=\"");
                // The localized value is treated as an app-relative path and resolved through
                // Url.Content like the favicon.
                __w.Write(Url.Content(Calvanex.I18N.Shared.JQueryUIDatePickerLocalizationScript));
                __w.Write("\"></script>\n\t\t");
            }


            // The Js slot renders last in the head, after the platform scripts and the optional
            // datepicker script.
            parameterContainer.Controls[6].RenderControl(__w);
        }

        /// <summary>
        /// Creates the head element with seven children in exactly the order __Render__control8
        /// reads them by index. It then replaces the element's normal rendering with that method.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControl__control8()
        {
            global::System.Web.UI.HtmlControls.HtmlHead __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this._control8 = __ctrl;
            this.__BuildControl__control38();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this._control38);
            this.__BuildControl__control39();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this._control39);
            this.__BuildControl__control40();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this._control40);
            this.__BuildControl__control41();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this._control41);
            this.__BuildControl_Calvanex_Head(__ctrl);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Head);
            this.__BuildControl_Calvanex_Css(__ctrl);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Css);
            this.__BuildControl_Calvanex_Js(__ctrl);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Js);
            // Without this delegate the head would render its children back to back, and the
            // favicon, title, extensions and datepicker script would be missing.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control8));
            return __ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control38()
        {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            this._control38 = __ctrl;
            __ctrl.Content = @"IE=edge";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", @"X-UA-Compatible");
            return __ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control39()
        {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            this._control39 = __ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("charset", @"UTF-8");
            return __ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control40()
        {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            this._control40 = __ctrl;
            __ctrl.Name = @"google";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("value", @"notranslate");
            return __ctrl;
        }

        /// <summary>
        /// Content-Language "ru" matches the lang attribute written on the html element.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control41()
        {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            this._control41 = __ctrl;
            __ctrl.Content = @"ru";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", @"Content-Language");
            return __ctrl;
        }

        /// <summary>
        /// Creates the slot, stores it in Calvanex_Head and fills it from the template registered
        /// under its ID. If ContentTemplates holds no entry for that key, the lookup gives null and
        /// the slot stays empty.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Head(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder ctrl;
            ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Head = ctrl;
            ctrl.ID = "Calvanex_Head";
            if ((this.ContentTemplates != null))
            {
                // The key must equal the name a child master passes to AddContentTemplate.
                // SimpleLayoutMasterPage passes "Calvanex_Head", whose template wraps its own
                // Calvanex_Head slot.
                this.__Template_Calvanex_Head = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Head"]));
            }
            if ((this.__Template_Calvanex_Head != null))
            {
                this.__Template_Calvanex_Head.InstantiateIn(ctrl);
            }

            return ctrl;
        }

        /// <summary>
        /// Same lookup-and-instantiate sequence as __BuildControl_Calvanex_Head, keyed by
        /// "Calvanex_Css".
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Css(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder ctrl;
            ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Css = ctrl;
            ctrl.ID = "Calvanex_Css";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Css = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Css"]));
            }
            if ((this.__Template_Calvanex_Css != null))
            {
                this.__Template_Calvanex_Css.InstantiateIn(ctrl);
            }

            return ctrl;
        }

        /// <summary>
        /// Same lookup-and-instantiate sequence as __BuildControl_Calvanex_Head, keyed by
        /// "Calvanex_Js".
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Js(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder ctrl;
            ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Js = ctrl;
            ctrl.ID = "Calvanex_Js";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Js = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Js"]));
            }
            if ((this.__Template_Calvanex_Js != null))
            {
                this.__Template_Calvanex_Js.InstantiateIn(ctrl);
            }

            return ctrl;
        }

        /// <summary>
        /// Same lookup-and-instantiate sequence, keyed by "Calvanex_Body". This slot sits in the
        /// body, not in the head.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Body(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder ctrl;
            ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Body = ctrl;
            ctrl.ID = "Calvanex_Body";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Body = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Body"]));
            }
            if ((this.__Template_Calvanex_Body != null))
            {
                this.__Template_Calvanex_Body.InstantiateIn(ctrl);
            }

            return ctrl;
        }
        /// <summary>
        /// Order matters: base setup runs first, then the string resource pointer is set, then the
        /// tree is built. The slot fields and _control8 exist only after this returns.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__InitializeControl(this, __stringResource, __autoHandlers);
        }
        /// <summary>
        /// Static, so every instance shares it; it is passed to SetStringResourcePointer with
        /// offset 0.
        /// </summary>
        static global::System.Object __stringResource;
        static global::System.Int32 __autoHandlers;

        /// <summary>
        /// The head element; its render delegate reads its children by index.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead _control8;
        /// <summary>
        /// The four meta tags, in the order they are added to the head: compatibility mode,
        /// charset, translation hint, content language.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlMeta _control38;
        protected global::System.Web.UI.HtmlControls.HtmlMeta _control39;
        protected global::System.Web.UI.HtmlControls.HtmlMeta _control40;
        protected global::System.Web.UI.HtmlControls.HtmlMeta _control41;
        static private bool __initialized;
    }
}
