/*
 * Defines a page layout that nests inside Popup.master: it names that file as its master and
 * supplies templates for all four of its slots. Three of those templates only wrap a slot of the
 * same name here, so a content page's Calvanex_Head, Calvanex_Js or Calvanex_Css markup passes
 * through into the matching Popup.master slot. The fourth, for Calvanex_Body, builds the visible
 * layout around three more slots. That layout holds a subscription banner, a status bar, a header
 * with the logo and a top-right area, the main area and a footer. FrameworkInitialize registers
 * the templates, but they run only when Popup.master instantiates its placeholders.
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
	public class SimpleLayoutMasterPage : CalvanexViewMasterPage
	{
        /// <summary>
        /// Backed by a static field, so a value set through one instance applies to all instances
        /// of this layout.
        /// </summary>
        [global::System.Obsolete]
        protected override Int32 AutoHandlers { get {  return __autoHandlers; } set {  __autoHandlers = value; } }
        protected global::System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        /// <summary>
        /// Created only when Popup.master instantiates the Calvanex_Head template, so it stays null
        /// until then.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Head;
        private global::System.Web.UI.ITemplate __Template_Calvanex_Head;
        /// <summary>
        /// The matching builder overwrites the backing field whenever ContentTemplates is non-null.
        /// The same holds for every Template_ property below.
        /// </summary>
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Head { get { return this.__Template_Calvanex_Head; } set { this.__Template_Calvanex_Head = value; } }

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Js;
        private global::System.Web.UI.ITemplate __Template_Calvanex_Js;
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Js { get { return this.__Template_Calvanex_Js; } set { this.__Template_Calvanex_Js = value; } }

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Css;
        private global::System.Web.UI.ITemplate __Template_Calvanex_Css;
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Css { get { return this.__Template_Calvanex_Css; } set { this.__Template_Calvanex_Css = value; } }

        /// <summary>
        /// Slot inside the status div of the body layout; rendered as child 0 by
        /// __Render__control17.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Status;
        private global::System.Web.UI.ITemplate __Template_Calvanex_Status;
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Status { get { return this.__Template_Calvanex_Status; } set { this.__Template_Calvanex_Status = value; } }

        /// <summary>
        /// Slot inside the header div, after the logo link; rendered as child 1.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_TopRight;
        private global::System.Web.UI.ITemplate __Template_Calvanex_TopRight;
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_TopRight { get { return this.__Template_Calvanex_TopRight; } set { this.__Template_Calvanex_TopRight = value; } }

        /// <summary>
        /// Slot inside the main div; rendered as child 2.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Content;
        private global::System.Web.UI.ITemplate __Template_Calvanex_Content;
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Content { get { return this.__Template_Calvanex_Content; } set { this.__Template_Calvanex_Content = value; } }

        /// <summary>
        /// An explicit cast: a different configured profile type throws InvalidCastException, and a
        /// null profile yields null.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        public SimpleLayoutMasterPage()
		{
			this.AppRelativeVirtualPath = "~/Views/Shared/SimpleLayout.master";
			if (!__initialized)
			{
				__initialized = true;
			}
			// Six slots are registered for content pages. Calvanex_Body is not among them, because
			// this layout fills that Popup.master slot itself. Pages supply Calvanex_Status,
			// Calvanex_TopRight and Calvanex_Content instead.
			global::System.Collections.IList contentPlaceHolders = this.ContentPlaceHolders;
			contentPlaceHolders.Add("calvanex_head");
			contentPlaceHolders.Add("calvanex_js");
			contentPlaceHolders.Add("calvanex_css");
			contentPlaceHolders.Add("calvanex_status");
			contentPlaceHolders.Add("calvanex_topright");
			contentPlaceHolders.Add("calvanex_content");
		}
		/// <summary>
		/// Sets Popup.master as the parent and registers one template per parent slot. Each key
		/// must equal the ID Popup.master looks up; for example, "Calvanex_Body" here is what
		/// ContentTemplates["Calvanex_Body"] finds there. The whitespace literals between
		/// registrations are added as child text of this master.
		/// </summary>
		private void __InitializeControl(global::System.Web.UI.Control @__ctrl, object __stringResource, int @__autoHandlers)
		{
			((global::System.Web.UI.MasterPage)(@__ctrl)).MasterPageFile = "~/Views/Shared/Popup.master";
			// Each builder is wrapped in a CompiledTemplateBuilder and runs only when the parent
			// instantiates the template. It receives the parent's placeholder as __ctrl.
			this.AddContentTemplate("Calvanex_Head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__control14)));
			((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));
			this.AddContentTemplate("Calvanex_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__control15)));
			((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));
			this.AddContentTemplate("Calvanex_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__control16)));
			((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));
			this.AddContentTemplate("Calvanex_Body", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__control17)));
			((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
		}

        /// <summary>
        /// Adds a line break, this layout's own Calvanex_Head slot and trailing whitespace to
        /// Popup.master's placeholder. A page's head markup goes into this slot, which sits in
        /// Popup.master's Calvanex_Head slot and is written as child 4 of the head.
        /// </summary>
        private void __BuildControl__control14(System.Web.UI.Control __ctrl)
        {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
            this.__BuildControl_Calvanex_Head(__ctrl);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Head);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
        }

        /// <summary>
        /// Same lookup as Popup.master's slot builders, except that the slot's TemplateControl is
        /// also set.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Head(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder ctrl;
            ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Head = ctrl;
            // The slot is created inside a template that Popup.master instantiates into its own
            // tree, so TemplateControl is set explicitly to this layout.
            ctrl.TemplateControl = this;
            ctrl.ID = "Calvanex_Head";
            if ((this.ContentTemplates != null))
            {
                // Reads this layout's ContentTemplates, which holds what the content page
                // supplied, not the parent's dictionary.
                this.__Template_Calvanex_Head = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Head"]));
            }
            if ((this.__Template_Calvanex_Head != null))
            {
                this.__Template_Calvanex_Head.InstantiateIn(ctrl);
            }

            return ctrl;
        }

        /// <summary>
        /// Pass-through for scripts: a page's Calvanex_Js markup ends up in Popup.master's Js slot,
        /// written last in the head.
        /// </summary>
        private void __BuildControl__control15(System.Web.UI.Control __ctrl)
        {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
            this.__BuildControl_Calvanex_Js(__ctrl);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Js);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
        }

        /// <summary>
        /// Same sequence as __BuildControl_Calvanex_Head, keyed by "Calvanex_Js".
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Js(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder ctrl;
            ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Js = ctrl;
            ctrl.TemplateControl = this;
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
        /// Pass-through for styles: page CSS reaches Popup.master's Css slot, which is written
        /// before the custom styles.
        /// </summary>
        private void __BuildControl__control16(System.Web.UI.Control __ctrl)
        {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
            this.__BuildControl_Calvanex_Css(__ctrl);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Css);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
        }

        /// <summary>
        /// Same sequence as __BuildControl_Calvanex_Head, keyed by "Calvanex_Css".
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Css(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder ctrl;
            ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Css = ctrl;
            ctrl.TemplateControl = this;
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
        /// Writes the body layout with its three slots by index. The indices follow the order in
        /// which __BuildControl__control17 adds them: 0 is Status, 1 is TopRight, 2 is Content.
        /// Changing that order shifts which slot lands in which div.
        /// </summary>
        private void __Render__control17(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("\n\t");
            // The banner helper gets Html and true but not the writer __w, so that helper decides
            // where its output goes.
            Calvanex.UI.Helpers.AdminHelpers.TryRenderSubscriptionBanner(Html, true);
            __w.Write("<div id=\"status\">\n\t\t");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\n\t</div>\n\t\n\t<div id=\"head\">\n\t\t<a href=\"");
            // The logo link points to the "Default" route with controller Splash and action Index.
            __w.Write(Url.RouteUrl("Default", new { controller = "Splash", action = "Index" }));
            __w.Write("\" class=\"logo\" title=\"");
            __w.Write(Calvanex.I18N.Shared.Title);
            __w.Write("\"></a>\n\t\t");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\n\t</div>\n\n\t<div id=\"main\">\n\t\t");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\n\t</div>\n\n\t<div id=\"foot\"></div>\n");
        }

        /// <summary>
        /// Fills Popup.master's Calvanex_Body placeholder with three slots. It then overrides that
        /// placeholder's rendering so the slots appear only where __Render__control17 puts them.
        /// </summary>
        private void __BuildControl__control17(System.Web.UI.Control __ctrl)
        {
            this.__BuildControl_Calvanex_Status(__ctrl);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Status);
            this.__BuildControl_Calvanex_TopRight(__ctrl);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_TopRight);
            this.__BuildControl_Calvanex_Content(__ctrl);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Content);
            // Without this delegate the three slots would render back to back, with none of the
            // banner, status, header, main or footer markup.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control17));
        }

        /// <summary>
        /// Same sequence as the other slot builders, keyed by "Calvanex_Status".
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Status(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder ctrl;
            ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Status = ctrl;
            ctrl.TemplateControl = this;
            ctrl.ID = "Calvanex_Status";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Status = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Status"]));
            }
            if ((this.__Template_Calvanex_Status != null))
            {
                this.__Template_Calvanex_Status.InstantiateIn(ctrl);
            }

            return ctrl;
        }

        /// <summary>
        /// Same sequence as the other slot builders, keyed by "Calvanex_TopRight".
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_TopRight(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder ctrl;
            ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_TopRight = ctrl;
            ctrl.TemplateControl = this;
            ctrl.ID = "Calvanex_TopRight";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_TopRight = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_TopRight"]));
            }
            if ((this.__Template_Calvanex_TopRight != null))
            {
                this.__Template_Calvanex_TopRight.InstantiateIn(ctrl);
            }

            return ctrl;
        }

        /// <summary>
        /// Same sequence as the other slot builders, keyed by "Calvanex_Content".
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Content(System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder ctrl;
            ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Content = ctrl;
            ctrl.TemplateControl = this;
            ctrl.ID = "Calvanex_Content";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Content = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Content"]));
            }
            if ((this.__Template_Calvanex_Content != null))
            {
                this.__Template_Calvanex_Content.InstantiateIn(ctrl);
            }

            return ctrl;
        }
        /// <summary>
        /// Base setup runs first, then the string resource pointer is set, then the parent link and
        /// the four templates are registered.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__InitializeControl(this, __stringResource, __autoHandlers);
        }
        /// <summary>
        /// Static fields shared by every instance; __stringResource is passed with offset 0.
        /// </summary>
        static global::System.Object __stringResource;
        static global::System.Int32 __autoHandlers;

        static private bool __initialized;
    }
}
