/*
 * Defines a nested master page that uses Admin.master as its own master and fills that page's
 * Head, Js, Css, Sidebar and Content regions. Four of those regions each hold one of this page's
 * ContentPlaceHolders, named for head, js, css and content. The content template a child page
 * supplies under the matching name is instantiated into each placeholder, so child pages reach
 * Admin.master through this page. The Sidebar region instead renders sub-navigation through the
 * platform helper. The constructor registers the four placeholder names. FrameworkInitialize calls
 * __BuildControlTree, which registers builder callbacks that the framework invokes later to create
 * each region's controls.
 */
namespace Calvanex.ServerManagement.Views.Shared {
    public class ServerManagementMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage {
        /// <summary>
        /// Static and shared by every instance; the first constructor call sets it and nothing else
        /// here reads it.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Never assigned in this class, so FrameworkInitialize passes the field's default value to
        /// SetStringResourcePointer.
        /// </summary>
        private static object __stringResource;
        /// <summary>
        /// Static backing store for AutoHandlers, shared across instances.
        /// </summary>
        private static int __autoHandlers;
        /// <summary>
        /// Assigned only when __BuildControl_Calvanex_ServerManagement_Head runs, so it stays null
        /// until the Admin head region is built; the other three placeholder fields follow the same
        /// pattern.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_ServerManagement_Head;
        /// <summary>
        /// Holds the child page's template for the head placeholder, either set through the public
        /// property or looked up from ContentTemplates while the placeholder is built.
        /// </summary>
        private System.Web.UI.ITemplate __Template_Calvanex_ServerManagement_Head;
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_ServerManagement_Js;
        private System.Web.UI.ITemplate __Template_Calvanex_ServerManagement_Js;
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_ServerManagement_Css;
        private System.Web.UI.ITemplate __Template_Calvanex_ServerManagement_Css;
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_ServerManagement_Content;
        private System.Web.UI.ITemplate __Template_Calvanex_ServerManagement_Content;
        public ServerManagementMasterPage() {
            base.AppRelativeVirtualPath = "~/Views/Shared/ServerManagement.master";
            if (!__initialized) {
                __initialized = true;
            }
            // Lists the placeholder names, in lower case, that content pages may fill; they must
            // stay in step with the four placeholders built below.
            System.Collections.IList placeHolders = base.ContentPlaceHolders;
            placeHolders.Add((object)"calvanex_servermanagement_head");
            placeHolders.Add((object)"calvanex_servermanagement_js");
            placeHolders.Add((object)"calvanex_servermanagement_css");
            placeHolders.Add((object)"calvanex_servermanagement_content");
        }
        [System.Obsolete]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        /// <summary>
        /// Read from the current request's HttpContext, so it is only usable during a request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// TemplateInstance.Single means the template's contents are created once per page, so the
        /// controls inside can be exposed as single instances; the other three template properties
        /// carry the same attributes.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_ServerManagement_Head {
            get {
                return __Template_Calvanex_ServerManagement_Head;
            }
            set {
                __Template_Calvanex_ServerManagement_Head = value;
            }
        }
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_ServerManagement_Js {
            get {
                return __Template_Calvanex_ServerManagement_Js;
            }
            set {
                __Template_Calvanex_ServerManagement_Js = value;
            }
        }
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_ServerManagement_Css {
            get {
                return __Template_Calvanex_ServerManagement_Css;
            }
            set {
                __Template_Calvanex_ServerManagement_Css = value;
            }
        }
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_ServerManagement_Content {
            get {
                return __Template_Calvanex_ServerManagement_Content;
            }
            set {
                __Template_Calvanex_ServerManagement_Content = value;
            }
        }
        /// <summary>
        /// Casts through object to DefaultProfile; a context profile of another type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return (System.Web.Profile.DefaultProfile)(object)this.Context.Profile;
            }
        }
        private void __BuildControlTree(ServerManagementMasterPage __ctrl) {
            // The names given to AddContentTemplate below identify the regions of Admin.master
            // that this page fills; each builder method runs later, when the framework
            // instantiates that region.
            __ctrl.MasterPageFile = "~/Views/Shared/Admin.master";
            base.AddContentTemplate("Calvanex_Admin_Head", (System.Web.UI.ITemplate)new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_19)));
            System.Web.UI.IParserAccessor parser = __ctrl;
            // Whitespace between the content blocks is added as literal sub-objects of this page,
            // in source order.
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n\n"));
            base.AddContentTemplate("Calvanex_Admin_Js", (System.Web.UI.ITemplate)new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_20)));
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n\n"));
            base.AddContentTemplate("Calvanex_Admin_Css", (System.Web.UI.ITemplate)new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_21)));
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n\n"));
            base.AddContentTemplate("Calvanex_Admin_Sidebar", (System.Web.UI.ITemplate)new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_22)));
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n\n"));
            base.AddContentTemplate("Calvanex_Admin_Content", (System.Web.UI.ITemplate)new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_23)));
        }
        /// <summary>
        /// Builds the Admin head region. The placeholder method must run before its field is added,
        /// because the field is assigned inside that method and would still be null otherwise.
        /// </summary>
        private void __BuildControl__bctrl_19(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor parser = __ctrl;
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n    "));
            __BuildControl_Calvanex_ServerManagement_Head();
            parser.AddParsedSubObject((object)Calvanex_ServerManagement_Head);
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n"));
        }
        /// <summary>
        /// If ContentTemplates is non-null, the lookup replaces any template set through the
        /// property. A child page with no head content gets null here, so the placeholder stays
        /// empty and the page still renders.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_ServerManagement_Head() {
            System.Web.UI.WebControls.ContentPlaceHolder placeHolder = new System.Web.UI.WebControls.ContentPlaceHolder();
            Calvanex_ServerManagement_Head = placeHolder;
            // Ties the placeholder to this master page as its template control before any child
            // template is instantiated into it.
            placeHolder.TemplateControl = (System.Web.UI.TemplateControl)this;
            placeHolder.ID = "Calvanex_ServerManagement_Head";
            if (base.ContentTemplates != null) {
                __Template_Calvanex_ServerManagement_Head = (System.Web.UI.ITemplate)base.ContentTemplates[(object)"Calvanex_ServerManagement_Head"];
            }
            if (__Template_Calvanex_ServerManagement_Head != null) {
                __Template_Calvanex_ServerManagement_Head.InstantiateIn((System.Web.UI.Control)placeHolder);
            }
            return placeHolder;
        }
        /// <summary>
        /// Builds the Admin Js region the same way: the Js placeholder is built first so its field
        /// is set, then added between two whitespace literals.
        /// </summary>
        private void __BuildControl__bctrl_20(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor parser = __ctrl;
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n    "));
            __BuildControl_Calvanex_ServerManagement_Js();
            parser.AddParsedSubObject((object)Calvanex_ServerManagement_Js);
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n"));
        }
        /// <summary>
        /// Same lookup rule as the head placeholder: a non-null ContentTemplates overwrites the
        /// stored template, and a missing entry leaves the placeholder empty.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_ServerManagement_Js() {
            System.Web.UI.WebControls.ContentPlaceHolder placeHolder = new System.Web.UI.WebControls.ContentPlaceHolder();
            Calvanex_ServerManagement_Js = placeHolder;
            placeHolder.TemplateControl = (System.Web.UI.TemplateControl)this;
            placeHolder.ID = "Calvanex_ServerManagement_Js";
            if (base.ContentTemplates != null) {
                __Template_Calvanex_ServerManagement_Js = (System.Web.UI.ITemplate)base.ContentTemplates[(object)"Calvanex_ServerManagement_Js"];
            }
            if (__Template_Calvanex_ServerManagement_Js != null) {
                __Template_Calvanex_ServerManagement_Js.InstantiateIn((System.Web.UI.Control)placeHolder);
            }
            return placeHolder;
        }
        /// <summary>
        /// Builds the Admin Css region, wrapping the Css placeholder in whitespace literals after
        /// building it.
        /// </summary>
        private void __BuildControl__bctrl_21(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor parser = __ctrl;
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n    "));
            __BuildControl_Calvanex_ServerManagement_Css();
            parser.AddParsedSubObject((object)Calvanex_ServerManagement_Css);
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n"));
        }
        /// <summary>
        /// Same lookup rule as the other placeholders, keyed by "Calvanex_ServerManagement_Css".
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_ServerManagement_Css() {
            System.Web.UI.WebControls.ContentPlaceHolder placeHolder = new System.Web.UI.WebControls.ContentPlaceHolder();
            Calvanex_ServerManagement_Css = placeHolder;
            placeHolder.TemplateControl = (System.Web.UI.TemplateControl)this;
            placeHolder.ID = "Calvanex_ServerManagement_Css";
            if (base.ContentTemplates != null) {
                __Template_Calvanex_ServerManagement_Css = (System.Web.UI.ITemplate)base.ContentTemplates[(object)"Calvanex_ServerManagement_Css"];
            }
            if (__Template_Calvanex_ServerManagement_Css != null) {
                __Template_Calvanex_ServerManagement_Css.InstantiateIn((System.Web.UI.Control)placeHolder);
            }
            return placeHolder;
        }
        /// <summary>
        /// Writes leading whitespace, then asks the platform helper to render the sub-navigation
        /// for "/admin/layout/navigation". Platform is cast to PlatformHelper&lt;object&gt; and
        /// then to PlatformHelper, and that cast throws if Platform is neither.
        /// </summary>
        private void __Render__bctrl_22(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            Calvanex.UI.Helpers.PlatformExtensions.RenderSubNavigation((Calvanex.Core.Mvc.PlatformHelper)(Calvanex.Core.Mvc.PlatformHelper<object>)base.Platform, "/admin/layout/navigation");
        }
        /// <summary>
        /// The sidebar region has no placeholder; a render delegate supplies its output in place of
        /// parsed child controls.
        /// </summary>
        private void __BuildControl__bctrl_22(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__Render__bctrl_22));
        }
        /// <summary>
        /// Builds the Admin Content region, where the child page's main content ends up.
        /// </summary>
        private void __BuildControl__bctrl_23(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor parser = __ctrl;
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n    "));
            __BuildControl_Calvanex_ServerManagement_Content();
            parser.AddParsedSubObject((object)Calvanex_ServerManagement_Content);
            parser.AddParsedSubObject((object)new System.Web.UI.LiteralControl("\n"));
        }
        /// <summary>
        /// Same lookup rule as the other placeholders, keyed by
        /// "Calvanex_ServerManagement_Content".
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_ServerManagement_Content() {
            System.Web.UI.WebControls.ContentPlaceHolder placeHolder = new System.Web.UI.WebControls.ContentPlaceHolder();
            Calvanex_ServerManagement_Content = placeHolder;
            placeHolder.TemplateControl = (System.Web.UI.TemplateControl)this;
            placeHolder.ID = "Calvanex_ServerManagement_Content";
            if (base.ContentTemplates != null) {
                __Template_Calvanex_ServerManagement_Content = (System.Web.UI.ITemplate)base.ContentTemplates[(object)"Calvanex_ServerManagement_Content"];
            }
            if (__Template_Calvanex_ServerManagement_Content != null) {
                __Template_Calvanex_ServerManagement_Content.InstantiateIn((System.Web.UI.Control)placeHolder);
            }
            return placeHolder;
        }
        /// <summary>
        /// The base initialization runs first, then the string resource pointer is set, then the
        /// content templates and the MasterPageFile are registered.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }
        static ServerManagementMasterPage() {
        }
    }
}
