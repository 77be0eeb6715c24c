/*
 * Builds a nested master page that sits inside "~/Views/Shared/Popup.master" and fills four of
 * that parent's regions: Calvanex_Head, Calvanex_Js, Calvanex_Css and Calvanex_Body.
 * FrameworkInitialize calls __BuildControlTree, which registers one template per parent region.
 * When the parent instantiates a region, the matching __BuildControl__bctrl_* method creates this
 * page's own ContentPlaceHolder. It then pours the content page's template of the same ID into
 * that placeholder. The Js and Body regions install render delegates that write extra markup
 * around their placeholder, and the Css region prepends an inline body style.
 */
namespace Calvanex.Auth.Views.Shared
{
    using System;
    using System.Web.Profile;
    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;

    public class UserPersanalDataMasterPage : CalvanexViewMasterPage
    {
        /// <summary>
        /// Each placeholder field stays null until the parent master instantiates its region and
        /// the matching __BuildControl_* method assigns it, so nothing may read these fields before
        /// that point.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Head;
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Js;
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Css;
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Content;

        /// <summary>
        /// Content regions on a content page are checked against this list when they are attached,
        /// so adding a new placeholder needs an entry here as well as a builder method. Entries are
        /// lowercase to match how the framework compares Content IDs.
        /// </summary>
        public UserPersanalDataMasterPage()
        {
            base.AppRelativeVirtualPath = "~/Views/Shared/UserPersanalData.master";
            if (!__initialized)
            {
                __initialized = true;
            }
            System.Collections.IList placeHolders = base.ContentPlaceHolders;
            placeHolders.Add("calvanex_head");
            placeHolders.Add("calvanex_js");
            placeHolders.Add("calvanex_css");
            placeHolders.Add("calvanex_content");
        }

        /// <summary>
        /// The backing field is static, so a value set through this property is shared by every
        /// instance of this page class.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers
        {
            get { return __autoHandlers; }
            set { __autoHandlers = value; }
        }

        /// <summary>
        /// Shortcut to the application object that is handling the current request, read through
        /// Context each time.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        /// <summary>
        /// The getter returns whatever the builder last stored. When ContentTemplates is non-null,
        /// __BuildControl_Calvanex_Head overwrites any value assigned through this setter, even
        /// with null if the content page has no Calvanex_Head region.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Head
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
        private System.Web.UI.ITemplate __Template_Calvanex_Head;

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Js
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
        private System.Web.UI.ITemplate __Template_Calvanex_Js;

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Css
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
        private System.Web.UI.ITemplate __Template_Calvanex_Css;

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Content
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
        private System.Web.UI.ITemplate __Template_Calvanex_Content;

        /// <summary>
        /// The explicit cast throws InvalidCastException if the configured profile is a type other
        /// than DefaultProfile; a null profile passes through as null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Sets the parent master, then registers templates under the parent's region IDs, so
        /// Popup.master must expose Calvanex_Head, Calvanex_Js, Calvanex_Css and Calvanex_Body. The
        /// whitespace literals go into this page's own control collection between the
        /// registrations.
        /// </summary>
        private void __BuildControlTree(UserPersanalDataMasterPage __ctrl)
        {
            // This must be assigned during FrameworkInitialize, before the master chain is
            // applied; a later change would not take effect for this request.
            __ctrl.MasterPageFile = "~/Views/Shared/Popup.master";
            this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_46)));
            System.Web.UI.IParserAccessor parser22 = (System.Web.UI.IParserAccessor)(__ctrl);
            parser22.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
            this.AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_47)));
            parser22.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
            this.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_48)));
            parser22.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n\n"));
            // The page body goes to the parent's "Calvanex_Body" region. That region wraps this
            // layout's "Calvanex_Content" placeholder with the notification area and the exam
            // header.
            this.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_49)));
        }

        /// <summary>
        /// Fills the parent's head region with this page's Calvanex_Head placeholder between two
        /// whitespace literals. The placeholder is built here rather than at construction, so its
        /// field is set only once this template runs.
        /// </summary>
        private void __BuildControl__bctrl_46(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor parser23 = (System.Web.UI.IParserAccessor)(__ctrl);
            parser23.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Calvanex_Head();
            parser23.AddParsedSubObject(this.Calvanex_Head);
            parser23.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
        }

        /// <summary>
        /// Creates the placeholder and looks up the content page's template by ID. For example, if
        /// the content page has no Calvanex_Head block, the lookup yields null, nothing is
        /// instantiated and the placeholder renders empty. A null ContentTemplates skips the lookup
        /// and keeps the current property value.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Head()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            this.Calvanex_Head = __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            // Binds the placeholder to this master page, so controls instantiated inside it
            // resolve against this template control.
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Head";
            if ((base.ContentTemplates != null))
            {
                this.__Template_Calvanex_Head = ((System.Web.UI.ITemplate)(base.ContentTemplates["Calvanex_Head"]));
            }
            if ((this.__Template_Calvanex_Head != null))
            {
                this.__Template_Calvanex_Head.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// The user-form scripts and the web component bundle are emitted before the content page's
        /// own scripts, so page scripts can rely on them being loaded. Controls[0] is the
        /// Calvanex_Js placeholder, the only child added in __BuildControl__bctrl_47.
        /// </summary>
        private void __Render__bctrl_47(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n\t");
            PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/calvanex/auth-user/js");
            PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/valritia-webcomponents");
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\t\n");
        }

        /// <summary>
        /// The placeholder must be added before the render delegate is set, since
        /// __Render__bctrl_47 reaches it as Controls[0]. With a render delegate installed, the
        /// container's children are not rendered on their own, only through that delegate.
        /// </summary>
        private void __BuildControl__bctrl_47(System.Web.UI.Control __ctrl)
        {
            this.__BuildControl_Calvanex_Js();
            System.Web.UI.IParserAccessor parser24 = (System.Web.UI.IParserAccessor)(__ctrl);
            parser24.AddParsedSubObject(this.Calvanex_Js);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_47));
        }

        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Js()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            this.Calvanex_Js = __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Js";
            if ((base.ContentTemplates != null))
            {
                this.__Template_Calvanex_Js = ((System.Web.UI.ITemplate)(base.ContentTemplates["Calvanex_Js"]));
            }
            if ((this.__Template_Calvanex_Js != null))
            {
                this.__Template_Calvanex_Js.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Puts a fixed body style ahead of the content page's CSS in the parent head area.
        /// </summary>
        private void __BuildControl__bctrl_48(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor parser25 = (System.Web.UI.IParserAccessor)(__ctrl);
            // The !important flags win over any non-important body padding or min-width rules from
            // the parent layout or other stylesheets.
            parser25.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        body {\n            padding: 0 !important;\n            min-width: 0 !important;\n        }\n    </style>\n    \n    "));
            // Because the placeholder follows the style block, content page CSS comes later. It
            // can only override these two body rules with its own !important declarations.
            this.__BuildControl_Calvanex_Css();
            parser25.AddParsedSubObject(this.Calvanex_Css);
            parser25.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Css()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            this.Calvanex_Css = __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Css";
            if ((base.ContentTemplates != null))
            {
                this.__Template_Calvanex_Css = ((System.Web.UI.ITemplate)(base.ContentTemplates["Calvanex_Css"]));
            }
            if ((this.__Template_Calvanex_Css != null))
            {
                this.__Template_Calvanex_Css.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Writes, in this order, the notification element, the exam header extension and a div
        /// whose only inner content is the content page's body.
        /// </summary>
        private void __Render__bctrl_49(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            // The notification element's id and its layout attributes (zIndex 9999, top 20px, full
            // width) are written as fixed markup, so any script that looks the element up depends
            // on this exact id.
            __output.Write("\n    <calvanex-notify id=\"notify-calvanex-admin\" zIndex=\"9999\" top=\"20px\" width=\"100%\" margin=\"0 100px\"></calvanex-notify>\n        ");
            PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/calvanex/layout/exam-header");
            __output.Write("<div>\n        ");
            // Controls[0] is the Calvanex_Content placeholder, the only child added in
            // __BuildControl__bctrl_49.
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n    </div>\n");
        }

        /// <summary>
        /// Same pattern as the Js region: the Calvanex_Content placeholder is added first, so the
        /// render delegate finds it at index 0, and then the delegate takes over all rendering of
        /// the container.
        /// </summary>
        private void __BuildControl__bctrl_49(System.Web.UI.Control __ctrl)
        {
            this.__BuildControl_Calvanex_Content();
            System.Web.UI.IParserAccessor parser26 = (System.Web.UI.IParserAccessor)(__ctrl);
            parser26.AddParsedSubObject(this.Calvanex_Content);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_49));
        }

        /// <summary>
        /// Follows the same lookup as the head builder. A missing Calvanex_Content block leaves the
        /// div written by __Render__bctrl_49 empty rather than failing.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Content()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            this.Calvanex_Content = __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Content";
            if ((base.ContentTemplates != null))
            {
                this.__Template_Calvanex_Content = ((System.Web.UI.ITemplate)(base.ContentTemplates["Calvanex_Content"]));
            }
            if ((this.__Template_Calvanex_Content != null))
            {
                this.__Template_Calvanex_Content.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// The base call runs first, then the string resource pointer is set, then the tree is
        /// built. The tree must be built here so that MasterPageFile and the region templates exist
        /// before the framework attaches the parent master.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
