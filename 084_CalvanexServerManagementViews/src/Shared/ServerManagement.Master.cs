/*
 * Acts as a nested master page: it is laid out inside Admin.master and offers four regions of its
 * own (head, js, css and content) to the pages that use it. FrameworkInitialize registers
 * templates for Admin's regions. When Admin instantiates the head, js, css or content template,
 * that builder creates one of this master's ContentPlaceHolders and stores it in the matching
 * field. It then fetches the content page's template for that region from ContentTemplates and
 * instantiates it into the placeholder. The sidebar template has no children and produces its
 * output through a render delegate, and the head template sets the page title before it renders
 * its placeholder.
 */
namespace Calvanex.ServerManagement.Views.Shared
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;
    using I18N = global::Calvanex.I18N;

    #region ServerManagementMasterPage class

    /// <summary>
    /// Holds one ContentPlaceHolder field and one template field per region. Both stay null until
    /// Admin.master instantiates the template that builds that region.
    /// </summary>
    public class ServerManagementMasterPage : CalvanexViewMasterPage
    {

    #region constructors and destructors

        public ServerManagementMasterPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/ServerManagement.master";
            if (!__initialized)
            {
                __initialized = true;
            }
            // A content page can fill only the regions listed here. Content ids are matched
            // against these names without regard to case, so Calvanex_ServerManagement_Head matches
            // the lower-case entry.
            this.ContentPlaceHolders.Add("calvanex_servermanagement_head");
            this.ContentPlaceHolders.Add("calvanex_servermanagement_js");
            this.ContentPlaceHolders.Add("calvanex_servermanagement_css");
            this.ContentPlaceHolders.Add("calvanex_servermanagement_content");
        }

    #endregion
    #region protected methods

        [Obsolete]
        protected override int AutoHandlers { get { return __autoHandlers; } set { __autoHandlers = value; } }

        protected HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }
        #region Calvanex_ServerManagement_Head template field

        /// <summary>
        /// Assigned by __BuildControl_Calvanex_ServerManagement_Head, so it is null until the
        /// Calvanex_Admin_Head template has been instantiated. The js, css and content placeholder
        /// fields follow the same rule, each with its own builder.
        /// </summary>
        protected ContentPlaceHolder Calvanex_ServerManagement_Head;

        private ITemplate __Template_Calvanex_ServerManagement_Head;

        /// <summary>
        /// The head builder overwrites this value with the ContentTemplates entry whenever
        /// ContentTemplates is not null. A value set through this property therefore survives only
        /// when ContentTemplates is null. The other three template properties behave the same way.
        /// </summary>
        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_ServerManagement_Head
        {
            get
            {
                return this.__Template_Calvanex_ServerManagement_Head;
            }
            set
            {
                this.__Template_Calvanex_ServerManagement_Head = value;
            }
        }
        #endregion
        #region Calvanex_ServerManagement_Js template field

        protected ContentPlaceHolder Calvanex_ServerManagement_Js;

        private ITemplate __Template_Calvanex_ServerManagement_Js;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_ServerManagement_Js
        {
            get
            {
                return this.__Template_Calvanex_ServerManagement_Js;
            }
            set
            {
                this.__Template_Calvanex_ServerManagement_Js = value;
            }
        }
        #endregion
        #region Calvanex_ServerManagement_Css template field

        protected ContentPlaceHolder Calvanex_ServerManagement_Css;

        private ITemplate __Template_Calvanex_ServerManagement_Css;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_ServerManagement_Css
        {
            get
            {
                return this.__Template_Calvanex_ServerManagement_Css;
            }
            set
            {
                this.__Template_Calvanex_ServerManagement_Css = value;
            }
        }
        #endregion
        #region Calvanex_ServerManagement_Content template field

        protected ContentPlaceHolder Calvanex_ServerManagement_Content;

        private ITemplate __Template_Calvanex_ServerManagement_Content;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_ServerManagement_Content
        {
            get
            {
                return this.__Template_Calvanex_ServerManagement_Content;
            }
            set
            {
                this.__Template_Calvanex_ServerManagement_Content = value;
            }
        }
        #endregion
        protected global::System.Web.Profile.DefaultProfile       Profile     { get { return (global::System.Web.Profile.DefaultProfile)this.Context.Profile; } }

        /// <summary>
        /// AddContentTemplate only stores each builder under an Admin region name. The builder runs
        /// later, when Admin instantiates that region.
        /// </summary>
        private void __BuildControlTree(ServerManagementMasterPage __ctrl)
        {
            {
                    // This master is itself a content page of Admin.master. The five templates
                    // added below fill Admin's Calvanex_Admin_Head, _Js, _Css, _Sidebar and
                    // _Content placeholders.
                    __ctrl.MasterPageFile = "~/Views/Shared/Admin.master";
                    this.AddContentTemplate(@"Calvanex_Admin_Head", new CompiledTemplateBuilder(this.__BuildControl__bctrl_57));
                    global::System.Web.UI.IParserAccessor __parser = (global::System.Web.UI.IParserAccessor)__ctrl;

                    __parser.AddParsedSubObject(new LiteralControl("\t\n\n"));

                    this.AddContentTemplate(@"Calvanex_Admin_Js", new CompiledTemplateBuilder(this.__BuildControl__bctrl_58));
                    __parser.AddParsedSubObject(new LiteralControl("\n\n"));

                    this.AddContentTemplate(@"Calvanex_Admin_Css", new CompiledTemplateBuilder(this.__BuildControl__bctrl_59));
                    __parser.AddParsedSubObject(new LiteralControl("\n\n"));

                    this.AddContentTemplate(@"Calvanex_Admin_Sidebar", new CompiledTemplateBuilder(this.__BuildControl__bctrl_60));
                    __parser.AddParsedSubObject(new LiteralControl("\n\n"));

                    this.AddContentTemplate(@"Calvanex_Admin_Content", new CompiledTemplateBuilder(this.__BuildControl__bctrl_61));
                    __parser.AddParsedSubObject(new LiteralControl("\t\n\t"));

        }
        }
        /// <summary>
        /// Because a render delegate is set, the container does not render its children by itself.
        /// The delegate must therefore render Controls[0], the head placeholder and the only child
        /// the builder adds; without that call the content page's head markup would be lost. The
        /// title is set before that call, so a content page whose head code assigns Page.Title
        /// while rendering overrides it.
        /// </summary>
        private void __Render__bctrl_57(HtmlTextWriter __output, Control parameterContainer)
        {
            __output.Write("\n\t");
this.Page.Title = I18N.Calvanex.ServerManagement.Administration;
parameterContainer.Controls[0].RenderControl(__output);
                    __output.Write("\t\n");
        }
        
        private void __BuildControl__bctrl_57(Control __ctrl)
        {
            // The placeholder must exist before it is added as a child. This call creates it and
            // assigns the Calvanex_ServerManagement_Head field.
            this.__BuildControl_Calvanex_ServerManagement_Head();
            global::System.Web.UI.IParserAccessor __parser = (global::System.Web.UI.IParserAccessor)__ctrl;

            __parser.AddParsedSubObject(this.Calvanex_ServerManagement_Head);
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__bctrl_57));
            
        }
        /// <summary>
        /// The placeholder's ID is the key used to look up ContentTemplates, so the content page's
        /// head content lands here. TemplateControl ties the placeholder to this master. If no
        /// content page fills the region, the template is null and the placeholder stays empty. The
        /// method returns the same instance it stored in the field.
        /// </summary>
        private ContentPlaceHolder __BuildControl_Calvanex_ServerManagement_Head()
        {
            ContentPlaceHolder __ctrl;
            this.Calvanex_ServerManagement_Head = __ctrl = new ContentPlaceHolder();
            __ctrl.TemplateControl = this;
    	__ctrl.ID = "Calvanex_ServerManagement_Head";
            // When ContentTemplates is null, the template field keeps whatever was last assigned
            // through the property.
            if (this.ContentTemplates != null)
            {
                this.__Template_Calvanex_ServerManagement_Head = (ITemplate)this.ContentTemplates["Calvanex_ServerManagement_Head"];
            }
            if (this.__Template_Calvanex_ServerManagement_Head != null)                
            {
                this.__Template_Calvanex_ServerManagement_Head.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        /// <summary>
        /// No render delegate is set here, unlike the head template. The whitespace literals and
        /// the js placeholder therefore render as ordinary children, in the order they were added.
        /// </summary>
        private void __BuildControl__bctrl_58(Control __ctrl)
        {
            global::System.Web.UI.IParserAccessor __parser = (global::System.Web.UI.IParserAccessor)__ctrl;

            __parser.AddParsedSubObject(new LiteralControl("\t\n\t"));

            this.__BuildControl_Calvanex_ServerManagement_Js();
            __parser.AddParsedSubObject(this.Calvanex_ServerManagement_Js);
            __parser.AddParsedSubObject(new LiteralControl("\t\t\n"));
        }
        /// <summary>
        /// Same steps as the head builder, keyed by Calvanex_ServerManagement_Js. The css and
        /// content builders repeat the pattern with their own IDs and fields.
        /// </summary>
        private ContentPlaceHolder __BuildControl_Calvanex_ServerManagement_Js()
        {
            ContentPlaceHolder __ctrl;
            this.Calvanex_ServerManagement_Js = __ctrl = new ContentPlaceHolder();
            __ctrl.TemplateControl = this;
    	__ctrl.ID = "Calvanex_ServerManagement_Js";
            if (this.ContentTemplates != null)
            {
                this.__Template_Calvanex_ServerManagement_Js = (ITemplate)this.ContentTemplates["Calvanex_ServerManagement_Js"];
            }
            if (this.__Template_Calvanex_ServerManagement_Js != null)                
            {
                this.__Template_Calvanex_ServerManagement_Js.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        /// <summary>
        /// Mirrors the js template: the css placeholder sits between whitespace literals and
        /// renders as an ordinary child.
        /// </summary>
        private void __BuildControl__bctrl_59(Control __ctrl)
        {
            global::System.Web.UI.IParserAccessor __parser = (global::System.Web.UI.IParserAccessor)__ctrl;

            __parser.AddParsedSubObject(new LiteralControl("\n\t"));

            this.__BuildControl_Calvanex_ServerManagement_Css();
            __parser.AddParsedSubObject(this.Calvanex_ServerManagement_Css);
            __parser.AddParsedSubObject(new LiteralControl("\t\t\n"));
        }
        private ContentPlaceHolder __BuildControl_Calvanex_ServerManagement_Css()
        {
            ContentPlaceHolder __ctrl;
            this.Calvanex_ServerManagement_Css = __ctrl = new ContentPlaceHolder();
            __ctrl.TemplateControl = this;
    	__ctrl.ID = "Calvanex_ServerManagement_Css";
            if (this.ContentTemplates != null)
            {
                this.__Template_Calvanex_ServerManagement_Css = (ITemplate)this.ContentTemplates["Calvanex_ServerManagement_Css"];
            }
            if (this.__Template_Calvanex_ServerManagement_Css != null)                
            {
                this.__Template_Calvanex_ServerManagement_Css.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        /// <summary>
        /// The sidebar region has no child controls, so all of its output comes from this delegate:
        /// a newline and tab, then the RenderSubNavigation call on Platform for the
        /// /admin/layout/navigation path.
        /// </summary>
        private void __Render__bctrl_60(HtmlTextWriter __output, Control parameterContainer)
        {
            __output.Write("\n\t");
this.Platform.RenderSubNavigation("/admin/layout/navigation");
        }
        
        private void __BuildControl__bctrl_60(Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__bctrl_60));
            
        }

        /// <summary>
        /// Puts the content placeholder, which receives the content page's main markup, between
        /// whitespace literals. Like the js and css regions, it renders through ordinary child
        /// rendering.
        /// </summary>
        private void __BuildControl__bctrl_61(Control __ctrl)
        {
            global::System.Web.UI.IParserAccessor __parser = (global::System.Web.UI.IParserAccessor)__ctrl;

            __parser.AddParsedSubObject(new LiteralControl("\t\t\n\t"));

            this.__BuildControl_Calvanex_ServerManagement_Content();
            __parser.AddParsedSubObject(this.Calvanex_ServerManagement_Content);
            __parser.AddParsedSubObject(new LiteralControl("\t\t\n"));
        }
        private ContentPlaceHolder __BuildControl_Calvanex_ServerManagement_Content()
        {
            ContentPlaceHolder __ctrl;
            this.Calvanex_ServerManagement_Content = __ctrl = new ContentPlaceHolder();
            __ctrl.TemplateControl = this;
    	__ctrl.ID = "Calvanex_ServerManagement_Content";
            if (this.ContentTemplates != null)
            {
                this.__Template_Calvanex_ServerManagement_Content = (ITemplate)this.ContentTemplates["Calvanex_ServerManagement_Content"];
            }
            if (this.__Template_Calvanex_ServerManagement_Content != null)                
            {
                this.__Template_Calvanex_ServerManagement_Content.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
    #endregion

    #region overridden methods

        /// <summary>
        /// Runs base setup, registers the string resource pointer and then stores the Admin
        /// templates. The builders themselves run later, when Admin.master instantiates its
        /// regions. No file dependencies or input validation are added in this override.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            
        }
    #endregion
    #region Fields

        /// <summary>
        /// These static fields are shared by every instance in the application domain.
        /// __autoHandlers backs the AutoHandlers property, and __stringResource is passed to
        /// SetStringResourcePointer.
        /// </summary>
        private static bool    __initialized;
        private static object  __stringResource;
        private static int     __autoHandlers;
    #endregion

    }
    #endregion

}
