/*
 * Defines a nested layout master that places itself inside Popup.master and exposes six regions to
 * content pages. FrameworkInitialize builds the tree: it sets the outer master and registers four
 * content templates, for the outer Head, Js, Css and Body regions. When the outer master
 * instantiates those templates, their builders create ContentPlaceHolder controls, store them in
 * the protected fields, and fill each one from the content page's template with the same ID. The
 * Body container renders through __Render__bctrl_70, which wraps the Status, TopRight and Content
 * placeholders in div markup, picking each one by child index. The constructor registers the
 * matching six names in ContentPlaceHolders.
 */
#pragma warning disable 1591

namespace Calvanex.Views.Shared
{
    #line 1 "Views/Shared/SimpleLayout.master"
    using System;
    
    #line default
    #line hidden
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Caching;
    using System.Web.Helpers;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Collections.Generic;
    using Calvanex;
    using Calvanex.Base.Models;
    using Calvanex.Compiler;
    using Calvanex.Compiler.Testing;
    using Calvanex.Core.Mvc;
    using Calvanex.LESSA.Extensions;
    using Calvanex.PageResolver;
    using Calvanex.Tasks.Synchronization;
    using Calvanex.UI;
    using Calvanex.UI.Helpers;
    using Calvanex.Views;
    using Calvanex.Views.Home;
    using Calvanex.Views.Materials;
    using Calvanex.Views.WorkSpaces;
    
    /// <summary>
    /// Holds one field and one template slot per exposed region. Two of its fields are static, so
    /// every instance of this layout shares them.
    /// </summary>
    public class SimpleLayoutMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage
    {
        /// <summary>
        /// Static, so it is set by the first instance constructed and stays true for every later
        /// one.
        /// </summary>
        private static Boolean __initialized;
        /// <summary>
        /// Static and passed to SetStringResourcePointer in FrameworkInitialize. No shown code
        /// assigns it, so it holds its default value when it is passed.
        /// </summary>
        private static System.Object __stringResource;
        /// <summary>
        /// Static backing for AutoHandlers, so a value set through one instance is seen by all
        /// instances in the process.
        /// </summary>
        private static Int32 __autoHandlers;
        
        public SimpleLayoutMasterPage()
        {
    // Gives the master its own virtual path, so that "~/" paths resolved by this control are
    // resolved relative to the master's location.
    this.AppRelativeVirtualPath = "~/Views/Shared/SimpleLayout.master";
    if ((global::Calvanex.Views.Shared.SimpleLayoutMasterPage.__initialized == false))
    {
        global::Calvanex.Views.Shared.SimpleLayoutMasterPage.__initialized = true;
    }
    // The six names are registered here in the constructor, so the list is already filled when
    // FrameworkInitialize later builds the tree and content templates are matched against it.
    System.Collections.IList __contentPlaceholiders;
    __contentPlaceholiders = this.ContentPlaceHolders;
    // Entries are lowercase because MasterPage lowercases a content page's placeholder ID before
    // checking it against this list. A content page that targets a name missing here is rejected,
    // so each name must match an ID set in a __BuildControl_Calvanex_* method.
    __contentPlaceholiders.Add("calvanex_head");
    __contentPlaceholiders.Add("calvanex_js");
    __contentPlaceholiders.Add("calvanex_css");
    __contentPlaceholiders.Add("calvanex_status");
    __contentPlaceholiders.Add("calvanex_topright");
    __contentPlaceholiders.Add("calvanex_content");
        }
        
        #region Properties

        /// <summary>
        /// Reads and writes the shared static __autoHandlers rather than per-instance state.
        /// </summary>
        [System.Obsolete()]
        protected override Int32 AutoHandlers
        {
            get
            {
        return global::Calvanex.Views.Shared.SimpleLayoutMasterPage.__autoHandlers;
            }
            set
            {
                global::Calvanex.Views.Shared.SimpleLayoutMasterPage.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Casts the current context's application object. Like Profile, it depends on Context, so
        /// it is only usable while a request is being processed.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        #endregion

        #region Fields
        #line 7 "Views/Shared/SimpleLayout.master"
        /// <summary>
        /// Assigned by __BuildControl_Calvanex_Head, which runs only when the outer master
        /// instantiates the Calvanex_Head content template. Until then it is null. The other five
        /// placeholder fields below follow the same rule with their own builders.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Head;
        /// <summary>
        /// Template slot for the head region. Each build overwrites it from ContentTemplates
        /// whenever that collection is non-null, so a value set earlier through the property
        /// survives only if ContentTemplates is null.
        /// </summary>
        private System.Web.UI.ITemplate __Template_Calvanex_Head;
        
        #line default
        #line hidden
        #line 22 "Views/Shared/SimpleLayout.master"
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Js;
        private System.Web.UI.ITemplate __Template_Calvanex_Js;
        
        #line default
        #line hidden
        #line 38 "Views/Shared/SimpleLayout.master"
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Css;
        private System.Web.UI.ITemplate __Template_Calvanex_Css;
        
        #line default
        #line hidden
        #line 87 "Views/Shared/SimpleLayout.master"
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Status;
        private System.Web.UI.ITemplate __Template_Calvanex_Status;
        
        #line default
        #line hidden
        #line 158 "Views/Shared/SimpleLayout.master"
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_TopRight;
        private System.Web.UI.ITemplate __Template_Calvanex_TopRight;
        
        #line default
        #line hidden
        #line 180 "Views/Shared/SimpleLayout.master"
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Content;
        private System.Web.UI.ITemplate __Template_Calvanex_Content;
        
        #line default
        #line hidden
        
        #endregion

        #region Template Properties
        #line 7 "Views/Shared/SimpleLayout.master"

        /// <summary>
        /// TemplateInstance.Single marks the template as instantiated once, which lets controls
        /// declared inside it be reached directly. TemplateContainer names MasterPage as the naming
        /// container used when binding expressions inside the template are resolved.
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
                this.__Template_Calvanex_Head = value;
            }
        }

        #line default
        #line hidden
        #line 22 "Views/Shared/SimpleLayout.master"

        /// <summary>
        /// Same pattern as Template_Calvanex_Head. __BuildControl_Calvanex_Js replaces the value
        /// from ContentTemplates["Calvanex_Js"] when that collection exists.
        /// </summary>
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
                this.__Template_Calvanex_Js = value;
            }
        }

        #line default
        #line hidden
        #line 38 "Views/Shared/SimpleLayout.master"

        /// <summary>
        /// Same pattern as the head slot, overwritten from ContentTemplates["Calvanex_Css"] during
        /// the build.
        /// </summary>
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
                this.__Template_Calvanex_Css = value;
            }
        }

        #line default
        #line hidden
        #line 87 "Views/Shared/SimpleLayout.master"

        /// <summary>
        /// Same pattern, overwritten from ContentTemplates["Calvanex_Status"]. The resulting
        /// placeholder is rendered inside the status div.
        /// </summary>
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
                this.__Template_Calvanex_Status = value;
            }
        }

        #line default
        #line hidden
        #line 158 "Views/Shared/SimpleLayout.master"

        /// <summary>
        /// Same pattern, overwritten from ContentTemplates["Calvanex_TopRight"]. Its placeholder
        /// renders in the head div after the logo extensions.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_TopRight
        {
            get
            {
        return this.__Template_Calvanex_TopRight;
            }
            set
            {
                this.__Template_Calvanex_TopRight = value;
            }
        }

        #line default
        #line hidden
        #line 180 "Views/Shared/SimpleLayout.master"

        /// <summary>
        /// Same pattern, overwritten from ContentTemplates["Calvanex_Content"]. Its placeholder
        /// renders in the main div.
        /// </summary>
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
                this.__Template_Calvanex_Content = value;
            }
        }

        #line default
        #line hidden
        
        #endregion

        #region Profile Properties

        /// <summary>
        /// The explicit cast throws InvalidCastException if the configured profile object is not a
        /// DefaultProfile, and it yields null if Context.Profile is null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        #endregion
        /// <summary>
        /// Setting MasterPageFile makes this page a content page of Popup.master, so it produces no
        /// markup of its own. Everything it shows must go through the four AddContentTemplate calls
        /// below, which are keyed by the outer master's placeholder IDs.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Views.Shared.SimpleLayoutMasterPage __ctrl)
        {
            // This must be assigned during FrameworkInitialize, before the page's PreInit stage
            // ends. ASP.NET rejects a MasterPageFile change made after that point.
            __ctrl.MasterPageFile = "~/Views/Shared/Popup.master";
        // Only a builder is registered here. __BuildControl__bctrl_67 runs later, when the outer
        // master instantiates the template into its own Calvanex_Head placeholder, and the
        // Calvanex_Head field is not created until then.
        this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_67));
        #line 6 "Views/Shared/SimpleLayout.master"
        ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        #line default
        #line hidden
        // Forwards the outer Calvanex_Js region. __BuildControl__bctrl_68 later nests this
        // master's Calvanex_Js placeholder inside it, so a content page's script block passes
        // straight through to the outer master.
        this.AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_68));
        #line 21 "Views/Shared/SimpleLayout.master"
        ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        #line default
        #line hidden
        // Forwards the outer Calvanex_Css region in the same way, through
        // __BuildControl__bctrl_69.
        this.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_69));
        #line 37 "Views/Shared/SimpleLayout.master"
        ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        #line default
        #line hidden
        // Calvanex_Body is a placeholder of the outer Popup master, not of this one, so it is
        // absent from ContentPlaceHolders. Status, TopRight and Content are all nested inside this
        // one content template for it.
        this.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_70));
        }
        
        /// <summary>
        /// Fills the outer head region with three children in this order: a whitespace literal, the
        /// inner placeholder and a trailing newline. Their order is the order in which they render.
        /// </summary>
        private void __BuildControl__bctrl_67(System.Web.UI.Control __ctrl)
        {
            
            #line 7 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
            #line default
            #line hidden
            
            #line 8 "Views/Shared/SimpleLayout.master"
            // This must run before the next call, which adds this.Calvanex_Head and so reads the
            // field this method assigns. Swapping the two would add a null or stale control.
            this.__BuildControl_Calvanex_Head();
            
            #line default
            #line hidden
            
            #line 8 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Head);
            
            #line default
            #line hidden
            
            #line 20 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Creates the head placeholder and stores it in Calvanex_Head. It then fills the
        /// placeholder from the content page's template for the same ID, if there is one.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Head()
        {
            // A new placeholder is created on every call, so if the template were instantiated
            // twice, Calvanex_Head would point to the latest one.
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            
            #line 8 "Views/Shared/SimpleLayout.master"
            // The field is set before ID and content are applied. Callers read this field rather
            // than the return value.
            this.Calvanex_Head = @__ctrl;
            
            #line default
            #line hidden
            
            #line 8 "Views/Shared/SimpleLayout.master"
            // Binds the placeholder to this master, so that path resolution and template lookups
            // inside it use this master's context and not the outer one's.
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 8 "Views/Shared/SimpleLayout.master"
            // The ID must equal the ContentTemplates key read below, and, lowercased, one of the
            // names registered in the constructor.
            @__ctrl.ID = "Calvanex_Head";
            
            #line default
            #line hidden
            
            #line 8 "Views/Shared/SimpleLayout.master"
            // When ContentTemplates is null, the lookup is skipped and the template slot keeps
            // whatever was assigned through Template_Calvanex_Head.
            if ((this.ContentTemplates != null))
            {
            
            #line default
            #line hidden
            
            #line 8 "Views/Shared/SimpleLayout.master"
            // ContentTemplates is keyed by placeholder ID, and a missing key yields null. A
            // content page that leaves this region out therefore clears any template set through
            // Template_Calvanex_Head, and the placeholder stays empty.
            this.__Template_Calvanex_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Head"]));
            
            #line default
            #line hidden
            
            #line 8 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            
            #line 8 "Views/Shared/SimpleLayout.master"
            // With no template, the placeholder is added empty and renders nothing.
            if ((this.__Template_Calvanex_Head != null))
            {
            
            #line default
            #line hidden
            
            #line 8 "Views/Shared/SimpleLayout.master"
            // Builds the content page's controls as children of the placeholder, so they render
            // wherever the placeholder is added.
            this.__Template_Calvanex_Head.InstantiateIn(@__ctrl);
            
            #line default
            #line hidden
            
            #line 8 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            // Both this caller and the similar callers ignore the return value and use the field
            // set above.
            return @__ctrl;
        }
        
        /// <summary>
        /// Same layout as __BuildControl__bctrl_67 for the script region: whitespace, the
        /// Calvanex_Js placeholder, then a newline.
        /// </summary>
        private void __BuildControl__bctrl_68(System.Web.UI.Control __ctrl)
        {
            
            #line 22 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
            #line default
            #line hidden
            
            #line 23 "Views/Shared/SimpleLayout.master"
            // Must run before the next call adds this.Calvanex_Js, because that field is assigned
            // here.
            this.__BuildControl_Calvanex_Js();
            
            #line default
            #line hidden
            
            #line 23 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Js);
            
            #line default
            #line hidden
            
            #line 36 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Creates the script placeholder, stores it in Calvanex_Js, and fills it from the content
        /// page's Calvanex_Js template if one exists, following the same steps as the head builder.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Js()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            
            #line 23 "Views/Shared/SimpleLayout.master"
            // Assigned first, so the caller can add the field once this method returns.
            this.Calvanex_Js = @__ctrl;
            
            #line default
            #line hidden
            
            #line 23 "Views/Shared/SimpleLayout.master"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 23 "Views/Shared/SimpleLayout.master"
            // Must match the key "Calvanex_Js" used below and the lowercase entry "calvanex_js" in
            // the constructor.
            @__ctrl.ID = "Calvanex_Js";
            
            #line default
            #line hidden
            
            #line 23 "Views/Shared/SimpleLayout.master"
            // When ContentTemplates is null, any template set through the property is kept. When
            // it is non-null, a missing key clears the slot.
            if ((this.ContentTemplates != null))
            {
            
            #line default
            #line hidden
            
            #line 23 "Views/Shared/SimpleLayout.master"
            this.__Template_Calvanex_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Js"]));
            
            #line default
            #line hidden
            
            #line 23 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            
            #line 23 "Views/Shared/SimpleLayout.master"
            // Without a template, the placeholder stays empty and emits nothing in the outer Js
            // region.
            if ((this.__Template_Calvanex_Js != null))
            {
            
            #line default
            #line hidden
            
            #line 23 "Views/Shared/SimpleLayout.master"
            // The content page's script markup becomes the placeholder's children at this point.
            this.__Template_Calvanex_Js.InstantiateIn(@__ctrl);
            
            #line default
            #line hidden
            
            #line 23 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            // Callers read Calvanex_Js rather than this value.
            return @__ctrl;
        }
        
        /// <summary>
        /// Same arrangement for the stylesheet region: whitespace, the Calvanex_Css placeholder,
        /// then a newline.
        /// </summary>
        private void __BuildControl__bctrl_69(System.Web.UI.Control __ctrl)
        {
            
            #line 38 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
            #line default
            #line hidden
            
            #line 39 "Views/Shared/SimpleLayout.master"
            // Must precede the next call, which adds the Calvanex_Css field that this call
            // assigns.
            this.__BuildControl_Calvanex_Css();
            
            #line default
            #line hidden
            
            #line 39 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Css);
            
            #line default
            #line hidden
            
            #line 86 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Creates the stylesheet placeholder, stores it in Calvanex_Css, and fills it from
        /// ContentTemplates["Calvanex_Css"] when present.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Css()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            
            #line 39 "Views/Shared/SimpleLayout.master"
            // Set before configuration so the field is ready for the caller's AddParsedSubObject.
            this.Calvanex_Css = @__ctrl;
            
            #line default
            #line hidden
            
            #line 39 "Views/Shared/SimpleLayout.master"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 39 "Views/Shared/SimpleLayout.master"
            // Must match the lookup key below and the "calvanex_css" entry in the constructor.
            @__ctrl.ID = "Calvanex_Css";
            
            #line default
            #line hidden
            
            #line 39 "Views/Shared/SimpleLayout.master"
            // A null ContentTemplates leaves any property-assigned template in place.
            if ((this.ContentTemplates != null))
            {
            
            #line default
            #line hidden
            
            #line 39 "Views/Shared/SimpleLayout.master"
            // A content page without a Calvanex_Css region makes this null, which clears the slot.
            this.__Template_Calvanex_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Css"]));
            
            #line default
            #line hidden
            
            #line 39 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            
            #line 39 "Views/Shared/SimpleLayout.master"
            // Without a template, the placeholder renders nothing.
            if ((this.__Template_Calvanex_Css != null))
            {
            
            #line default
            #line hidden
            
            #line 39 "Views/Shared/SimpleLayout.master"
            // The content page's stylesheet controls become children of the placeholder here.
            this.__Template_Calvanex_Css.InstantiateIn(@__ctrl);
            
            #line default
            #line hidden
            
            #line 39 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            // Callers ignore this value and use the Calvanex_Css field.
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the markup for the outer Calvanex_Body region in place of default child
        /// rendering. In order it writes leading whitespace, two banner helpers, the status div
        /// around child 0, the head div with logo extensions and child 1, the main div around child
        /// 2, and an empty foot div. The indexes depend on __BuildControl__bctrl_70 adding exactly
        /// Status, TopRight and Content in that order with nothing between them.
        /// </summary>
        private void __Render__bctrl_70(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
            
            #line 88 "Views/Shared/SimpleLayout.master"
            // Both banner helpers are called on every render of this region, before __output
            // receives the status div markup. They take Html, not __output.
            Calvanex.Helpers.AdminHelpers.TryRenderSubscriptionBanner(Html, true);
            
            #line default
            #line hidden
            
            #line 89 "Views/Shared/SimpleLayout.master"
            Calvanex.Helpers.AdminHelpers.RenderIEBanner(Html, true);
            
            #line default
            #line hidden
            // Opens the status div. It is closed in the next __output.Write, after child 0.
            __output.Write("<div id=\"status\">\n        ");
            
            #line 90 "Views/Shared/SimpleLayout.master"
// Index 0 is Calvanex_Status, the first child added in __BuildControl__bctrl_70. Adding any
// control before it in that method would shift every index used here.
parameterContainer.Controls[0].RenderControl(__output);
            
            #line default
            #line hidden
            // Closes status and opens the head div, which holds the logo extensions and then the
            // TopRight placeholder.
            __output.Write("\n    </div>\n\n    <div id=\"head\">\n        ");
            
            #line 98 "Views/Shared/SimpleLayout.master"
            // Renders the extensions registered at this path inside the head div, before the
            // content page's TopRight content.
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(Platform, "/calvanex/layout/logo");
            
            #line default
            #line hidden
            
            #line 136 "Views/Shared/SimpleLayout.master"
// Index 1 is Calvanex_TopRight, the second child added.
parameterContainer.Controls[1].RenderControl(__output);
            
            #line default
            #line hidden
            // Closes head and opens the main div, which holds only the Content placeholder.
            __output.Write("\n    </div>\n\n    <div id=\"main\">\n        ");
            
            #line 154 "Views/Shared/SimpleLayout.master"
// Index 2 is Calvanex_Content, the third child added. Fewer than three children would make this
// index throw ArgumentOutOfRangeException.
parameterContainer.Controls[2].RenderControl(__output);
            
            #line default
            #line hidden
            // The foot div is written empty, with no placeholder, so content pages cannot fill it.
            __output.Write("\n    </div>\n\n    <div id=\"foot\"></div>\n");
        }
        
        /// <summary>
        /// Builds the container for the outer Calvanex_Body region. Its only children are the three
        /// placeholders, and it has no literal text, because all markup around them comes from
        /// __Render__bctrl_70.
        /// </summary>
        private void __BuildControl__bctrl_70(System.Web.UI.Control __ctrl)
        {
            
            #line 87 "Views/Shared/SimpleLayout.master"
            // Each build call must come before the AddParsedSubObject that reads its field. The
            // three pairs also fix child indexes 0, 1 and 2 for the render delegate.
            this.__BuildControl_Calvanex_Status();
            
            #line default
            #line hidden
            
            #line 87 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Status);
            
            #line default
            #line hidden
            
            #line 158 "Views/Shared/SimpleLayout.master"
            // Second child, so it is rendered as Controls[1] inside the head div.
            this.__BuildControl_Calvanex_TopRight();
            
            #line default
            #line hidden
            
            #line 158 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_TopRight);
            
            #line default
            #line hidden
            
            #line 180 "Views/Shared/SimpleLayout.master"
            // Third child, so it is rendered as Controls[2] inside the main div.
            this.__BuildControl_Calvanex_Content();
            
            #line default
            #line hidden
            
            #line 180 "Views/Shared/SimpleLayout.master"
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(this.Calvanex_Content);
            
            #line default
            #line hidden
            // With a render delegate set, the container's children render only where
            // __Render__bctrl_70 renders them explicitly. A fourth child added above would be
            // built but never rendered.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_70));
        }
        
        /// <summary>
        /// Creates the status placeholder, stores it in Calvanex_Status, and fills it from
        /// ContentTemplates["Calvanex_Status"] when present. This happens only while the outer
        /// Calvanex_Body template is being instantiated.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Status()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            
            #line 87 "Views/Shared/SimpleLayout.master"
            // Assigned first, because __BuildControl__bctrl_70 adds this field right after the
            // call.
            this.Calvanex_Status = @__ctrl;
            
            #line default
            #line hidden
            
            #line 87 "Views/Shared/SimpleLayout.master"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 87 "Views/Shared/SimpleLayout.master"
            // Must match the lookup key below and the "calvanex_status" entry in the constructor.
            @__ctrl.ID = "Calvanex_Status";
            
            #line default
            #line hidden
            
            #line 87 "Views/Shared/SimpleLayout.master"
            // If ContentTemplates is null, a template set through Template_Calvanex_Status is
            // kept.
            if ((this.ContentTemplates != null))
            {
            
            #line default
            #line hidden
            
            #line 87 "Views/Shared/SimpleLayout.master"
            // A content page that omits this region sets the slot to null, leaving the status div
            // empty.
            this.__Template_Calvanex_Status = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Status"]));
            
            #line default
            #line hidden
            
            #line 87 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            
            #line 87 "Views/Shared/SimpleLayout.master"
            // When the slot is null, the placeholder is still added as child 0 and renders
            // nothing.
            if ((this.__Template_Calvanex_Status != null))
            {
            
            #line default
            #line hidden
            
            #line 87 "Views/Shared/SimpleLayout.master"
            // The content page's status controls become the placeholder's children and render
            // inside the status div.
            this.__Template_Calvanex_Status.InstantiateIn(@__ctrl);
            
            #line default
            #line hidden
            
            #line 87 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            // The caller reads the Calvanex_Status field instead.
            return @__ctrl;
        }
        
        /// <summary>
        /// Same steps for the top-right region. Its placeholder becomes child 1 of the Body
        /// container.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_TopRight()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            
            #line 158 "Views/Shared/SimpleLayout.master"
            // Set before configuration so the caller can add this field immediately after the
            // call.
            this.Calvanex_TopRight = @__ctrl;
            
            #line default
            #line hidden
            
            #line 158 "Views/Shared/SimpleLayout.master"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 158 "Views/Shared/SimpleLayout.master"
            // Must match the lookup key below and the "calvanex_topright" entry in the
            // constructor.
            @__ctrl.ID = "Calvanex_TopRight";
            
            #line default
            #line hidden
            
            #line 158 "Views/Shared/SimpleLayout.master"
            // A null ContentTemplates keeps any template assigned through the property.
            if ((this.ContentTemplates != null))
            {
            
            #line default
            #line hidden
            
            #line 158 "Views/Shared/SimpleLayout.master"
            // A missing region in the content page leaves this null, and only the logo extensions
            // appear in the head div.
            this.__Template_Calvanex_TopRight = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_TopRight"]));
            
            #line default
            #line hidden
            
            #line 158 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            
            #line 158 "Views/Shared/SimpleLayout.master"
            // Without a template, nothing follows the logo extensions.
            if ((this.__Template_Calvanex_TopRight != null))
            {
            
            #line default
            #line hidden
            
            #line 158 "Views/Shared/SimpleLayout.master"
            // The content page's controls render after the logo extensions in the head div.
            this.__Template_Calvanex_TopRight.InstantiateIn(@__ctrl);
            
            #line default
            #line hidden
            
            #line 158 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            // The caller uses the Calvanex_TopRight field, not this value.
            return @__ctrl;
        }
        
        /// <summary>
        /// Same steps for the main region. Its placeholder becomes child 2 of the Body container.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Content()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            
            #line 180 "Views/Shared/SimpleLayout.master"
            // Assigned first so the caller can add Calvanex_Content right after this call.
            this.Calvanex_Content = @__ctrl;
            
            #line default
            #line hidden
            
            #line 180 "Views/Shared/SimpleLayout.master"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 180 "Views/Shared/SimpleLayout.master"
            // Must match the lookup key below and the "calvanex_content" entry in the constructor.
            @__ctrl.ID = "Calvanex_Content";
            
            #line default
            #line hidden
            
            #line 180 "Views/Shared/SimpleLayout.master"
            // A null ContentTemplates keeps any template assigned through
            // Template_Calvanex_Content.
            if ((this.ContentTemplates != null))
            {
            
            #line default
            #line hidden
            
            #line 180 "Views/Shared/SimpleLayout.master"
            // A content page without this region leaves the slot null and the main div empty.
            this.__Template_Calvanex_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Content"]));
            
            #line default
            #line hidden
            
            #line 180 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            
            #line 180 "Views/Shared/SimpleLayout.master"
            // Without a template, the placeholder renders nothing inside the main div.
            if ((this.__Template_Calvanex_Content != null))
            {
            
            #line default
            #line hidden
            
            #line 180 "Views/Shared/SimpleLayout.master"
            // The content page's main controls become children here and render inside the main
            // div.
            this.__Template_Calvanex_Content.InstantiateIn(@__ctrl);
            
            #line default
            #line hidden
            
            #line 180 "Views/Shared/SimpleLayout.master"
            }
            
            #line default
            #line hidden
            // The caller ignores this value and reads the field.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds this master's control tree during page initialization, after the base class has
        /// initialized its own state.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            // Runs first so the base class is initialized before templates and MasterPageFile are
            // applied.
            base.FrameworkInitialize();
            // Passes the shared static resource field with offset 0 before the tree is built.
            this.SetStringResourcePointer(global::Calvanex.Views.Shared.SimpleLayoutMasterPage.__stringResource, 0);
            // Passes this instance as the root, so MasterPageFile and the four content templates
            // are applied to this master itself.
            this.__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
