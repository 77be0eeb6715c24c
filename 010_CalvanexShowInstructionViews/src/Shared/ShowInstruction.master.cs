/*
 * Builds a nested master page for show-instruction views that runs inside
 * BriefingTouchWithSidebarAndPanel.master and fills that outer page's regions through content
 * templates. FrameworkInitialize calls __BuildControlTree, which names the outer master and
 * registers one builder delegate per outer region. When the outer page instantiates a template,
 * its __BuildControl__bctrl_N method adds literal whitespace or markup and usually one of this
 * page's ContentPlaceHolders, built by the matching __BuildControl_X method from whatever content
 * the child view supplied. Some templates also attach a render delegate that writes extra output
 * around that placeholder, and the pager-script placeholder falls back to a built-in script when
 * the child view gives no content.
 */
namespace Calvanex.ShowInstruction.Views.Shared
{
    using System.Web;
    using System.Web.Mvc.Html;
    using System.Web.Profile;

    using Calvanex.Core.Mvc;

    /// <summary>
    /// Sits between content views and the outer briefing master: its placeholders pass child
    /// content onward, and its own markup adds the heading wrapper, spinner, modal window and the
    /// script and stylesheet extensions.
    /// </summary>
    public class ShowInstructionMasterPage : CalvanexViewMasterPage
    {
        /// <summary>
        /// Holds the child view's template for Briefing_Head; it is replaced by the
        /// ContentTemplates lookup each time the placeholder is built, and the other template
        /// fields below follow the same rule for their own placeholders.
        /// </summary>
        private System.Web.UI.ITemplate __Template_Briefing_Head;
        
        private System.Web.UI.ITemplate __Template_Briefing_Css;
        
        private System.Web.UI.ITemplate __Template_Briefing_Js;
        
        private System.Web.UI.ITemplate __Template_Briefing_Heading;
        
        private System.Web.UI.ITemplate __Template_Briefing_SidebarFooter;
        
        private System.Web.UI.ITemplate __Template_Briefing_SidebarBottom;

        private System.Web.UI.ITemplate __Template_Briefing_SidebarPagerEnablingJs;
        
        private System.Web.UI.ITemplate __Template_Briefing_Content;
        
        private System.Web.UI.ITemplate __Template_Briefing_Panel;
        
        private System.Web.UI.ITemplate __Template_Briefing_ContentFooter;

        public ShowInstructionMasterPage()
        {
            // Ties this instance to its .master file so that the relative paths it uses, such as
            // the outer MasterPageFile, resolve from the Views/Shared folder.
            this.AppRelativeVirtualPath = "~/Views/Shared/ShowInstruction.master";
            // The static flag is set on the first construction and stays true for the rest of the
            // application domain.
            if ((global::Calvanex.ShowInstruction.Views.Shared.ShowInstructionMasterPage.__initialized == false))
            {
                global::Calvanex.ShowInstruction.Views.Shared.ShowInstructionMasterPage.__initialized = true;
            }
            // Registers the lowercase IDs of the placeholders this page offers to child views;
            // Briefing_Sidebar and Briefing_Spinner are missing because they are regions of the
            // outer master that this page fills itself, not places a child can fill.
            System.Collections.IList __parser = this.ContentPlaceHolders;
            __parser.Add("briefing_head");
            __parser.Add("briefing_css");
            __parser.Add("briefing_js");
            __parser.Add("briefing_heading");
            __parser.Add("briefing_sidebarfooter");
            __parser.Add("briefing_sidebarbottom");
            __parser.Add("briefing_sidebarpagerenablingjs");
            __parser.Add("briefing_content");
            __parser.Add("briefing_panel");
            __parser.Add("briefing_contentfooter");
        }

        /// <summary>
        /// Reads and writes a static field, so any value set here is shared by every instance of
        /// this page.
        /// </summary>
        [System.Obsolete()]
        protected override System.Int32 AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Gives markup code direct access to the HttpApplication that is serving the current
        /// request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Exposes the Briefing_Head content so it can be read or set from outside; Single means
        /// the template is built once per page, so its controls can be reached as ordinary members.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Head
        {
            get
            {
                return __Template_Briefing_Head;
            }
            set
            {
                __Template_Briefing_Head = value;
            }
        }
        
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Css
        {
            get
            {
                return __Template_Briefing_Css;
            }
            set
            {
                __Template_Briefing_Css = value;
            }
        }
        
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Js
        {
            get
            {
                return __Template_Briefing_Js;
            }
            set
            {
                __Template_Briefing_Js = value;
            }
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Heading
        {
            get
            {
                return __Template_Briefing_Heading;
            }
            set
            {
                __Template_Briefing_Heading = value;
            }
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarFooter
        {
            get
            {
                return __Template_Briefing_SidebarFooter;
            }
            set
            {
                __Template_Briefing_SidebarFooter = value;
            }
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarBottom
        {
            get
            {
                return __Template_Briefing_SidebarBottom;
            }
            set
            {
                __Template_Briefing_SidebarBottom = value;
            }
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarPagerEnablingJs
        {
            get
            {
                return __Template_Briefing_SidebarPagerEnablingJs;
            }
            set
            {
                __Template_Briefing_SidebarPagerEnablingJs = value;
            }
        }
        
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Content
        {
            get
            {
                return __Template_Briefing_Content;
            }
            set
            {
                __Template_Briefing_Content = value;
            }
        }
        
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Panel
        {
            get
            {
                return __Template_Briefing_Panel;
            }
            set
            {
                __Template_Briefing_Panel = value;
            }
        }
        
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_ContentFooter
        {
            get
            {
                return __Template_Briefing_ContentFooter;
            }
            set
            {
                __Template_Briefing_ContentFooter = value;
            }
        }

        /// <summary>
        /// Set by __BuildControl_Briefing_Head when the outer master instantiates the Briefing_Head
        /// region; it stays null until then, and the placeholder fields below fill in the same way.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Head;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Css;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Js;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Heading;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_SidebarFooter;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_SidebarBottom;

        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_SidebarPagerEnablingJs;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Content;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Panel;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_ContentFooter;

        /// <summary>
        /// Casts the request's profile to DefaultProfile, so an InvalidCastException is thrown if
        /// the configured profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Order matters: the outer master file must be named before the page lifecycle reaches
        /// Init, where changing MasterPageFile throws, so it is set first, during
        /// FrameworkInitialize. Each AddContentTemplate key must match a ContentPlaceHolder ID in
        /// the outer master, or the outer page has no place to put that template.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.ShowInstruction.Views.Shared.ShowInstructionMasterPage __ctrl)
        {
            __ctrl.MasterPageFile = "~/Views/Shared/BriefingTouchWithSidebarAndPanel.master";
            // The delegate is not run here; the outer master calls it when it instantiates its
            // Briefing_Head placeholder, and only at that point does this page's own Briefing_Head
            // placeholder get created.
            this.AddContentTemplate("Briefing_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_1)));
            System.Web.UI.IParserAccessor __parser = __ctrl;
            // The whitespace between content blocks is added as literal children of the page
            // itself, because this page's visible output comes only from the content templates.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
            this.AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_2)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
            this.AddContentTemplate("Briefing_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_3)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
            // Fills the outer Briefing_Sidebar region by wrapping this page's Briefing_Heading
            // placeholder in a div with id heading; the default pager script looks for that id.
            this.AddContentTemplate("Briefing_Sidebar", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_4)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_SidebarFooter", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_5)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_SidebarBottom", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_6)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_SidebarPagerEnablingJs", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_7)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // Fills the outer Briefing_Spinner region with fixed output only, with no placeholder,
            // so child views cannot change the spinner through this page.
            this.AddContentTemplate("Briefing_Spinner", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_8)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_9)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Panel", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_10)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_ContentFooter", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_11)));
        }
        
        /// <summary>
        /// Wraps the Briefing_Head placeholder in whitespace; the placeholder must be built before
        /// it is added, or a null child would be passed in.
        /// </summary>
        private void __BuildControl__bctrl_1(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Briefing_Head();
            __parser.AddParsedSubObject(this.Briefing_Head);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
        }

        /// <summary>
        /// Creates the placeholder, stores it in the field that the template builder adds next, and
        /// marks this page as the template owner. It then fills the placeholder from the child's
        /// content for the same ID. With no child page ContentTemplates is null and the template
        /// field keeps its old value; if the lookup gives null, the placeholder stays empty.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Head()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Head = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Head";
            // When ContentTemplates exists, its result overwrites any template set earlier through
            // the public property, null included.
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Head"]));
            }
            if ((this.__Template_Briefing_Head != null))
            {
                this.__Template_Briefing_Head.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Replaces the normal child rendering of the Briefing_Css region: it writes a newline,
        /// runs the platform extensions registered under the instruction layout CSS key, then
        /// renders the child's CSS placeholder so that child styles follow the shared ones.
        /// </summary>
        private void __Render__bctrl_2(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
            global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(((global::Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/instruction/layout/css");
            // Controls[0] is the Briefing_Css placeholder, since __BuildControl__bctrl_2 adds it
            // as the container's only parsed child; adding another child ahead of it would make
            // this render the wrong control.
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n");
        }
        
        /// <summary>
        /// The placeholder is added as a real child so it takes part in the control lifecycle, but
        /// its output comes only from __Render__bctrl_2 once the render delegate is set.
        /// </summary>
        private void __BuildControl__bctrl_2(System.Web.UI.Control __ctrl)
        {
            this.__BuildControl_Briefing_Css();
            System.Web.UI.IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(this.Briefing_Css);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_2));
        }

        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Css()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Css = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Css";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Css"]));
            }
            if ((this.__Template_Briefing_Css != null))
            {
                this.__Template_Briefing_Css.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Works like the CSS render above, but for the show-instruction script extensions: the
        /// shared scripts are emitted first and the child's Briefing_Js placeholder after them, so
        /// child scripts can depend on them.
        /// </summary>
        private void __Render__bctrl_3(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
            global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(((global::Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/calvanex/show-instruction/js");
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\t\n");
        }
        
        /// <summary>
        /// Same pattern as the CSS builder: the placeholder becomes Controls[0], and
        /// __Render__bctrl_3 takes over output.
        /// </summary>
        private void __BuildControl__bctrl_3(System.Web.UI.Control __ctrl)
        {
            this.__BuildControl_Briefing_Js();
            System.Web.UI.IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(this.Briefing_Js);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_3));
        }

        /// <summary>
        /// Same lookup-and-instantiate steps as the Briefing_Head builder, for the Briefing_Js ID.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Js()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Js = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Js";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Js"]));
            }
            if ((this.__Template_Briefing_Js != null))
            {
                this.__Template_Briefing_Js.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Builds the sidebar region's markup: an opening heading div, the child's Briefing_Heading
        /// placeholder, then the closing div, in that order so the child content lands inside the
        /// div.
        /// </summary>
        private void __BuildControl__bctrl_4(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <div id=\"heading\">\n        "));
            this.__BuildControl_Briefing_Heading();
            __parser.AddParsedSubObject(this.Briefing_Heading);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n    </div>\n"));
        }

        /// <summary>
        /// Same lookup-and-instantiate steps as the Briefing_Head builder, for the Briefing_Heading
        /// ID.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Heading()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Heading = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Heading";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_Heading = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Heading"]));
            }
            if ((this.__Template_Briefing_Heading != null))
            {
                this.__Template_Briefing_Heading.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Passes the child's Briefing_SidebarFooter content through to the outer region of the
        /// same name, wrapped in whitespace.
        /// </summary>
        private void __BuildControl__bctrl_5(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Briefing_SidebarFooter();
            __parser.AddParsedSubObject(this.Briefing_SidebarFooter);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Same lookup-and-instantiate steps as the Briefing_Head builder, for the
        /// Briefing_SidebarFooter ID.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarFooter()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_SidebarFooter = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_SidebarFooter";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_SidebarFooter = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarFooter"]));
            }
            if ((this.__Template_Briefing_SidebarFooter != null))
            {
                this.__Template_Briefing_SidebarFooter.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Passes the child's Briefing_SidebarBottom content through to the outer region of the
        /// same name.
        /// </summary>
        private void __BuildControl__bctrl_6(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Briefing_SidebarBottom();
            __parser.AddParsedSubObject(this.Briefing_SidebarBottom);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Same lookup-and-instantiate steps as the Briefing_Head builder, for the
        /// Briefing_SidebarBottom ID.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarBottom()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_SidebarBottom = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_SidebarBottom";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_SidebarBottom = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarBottom"]));
            }
            if ((this.__Template_Briefing_SidebarBottom != null))
            {
                this.__Template_Briefing_SidebarBottom.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Passes the pager-enabling script region through; unlike the other placeholders, this one
        /// has default content when the child gives none.
        /// </summary>
        private void __BuildControl__bctrl_7(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Briefing_SidebarPagerEnablingJs();
            __parser.AddParsedSubObject(this.Briefing_SidebarPagerEnablingJs);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Builds the placeholder like the others, but takes the else branch when no child template
        /// is found, so a child that supplies this region replaces the default script entirely
        /// rather than adding to it.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarPagerEnablingJs()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_SidebarPagerEnablingJs = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_SidebarPagerEnablingJs";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_SidebarPagerEnablingJs = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarPagerEnablingJs"]));
            }
            if ((this.__Template_Briefing_SidebarPagerEnablingJs != null))
            {
                this.__Template_Briefing_SidebarPagerEnablingJs.InstantiateIn(__ctrl);
            }
            else
            {
                // Default script: on document ready it calls the sidebar plugin on the heading div
                // built by __BuildControl__bctrl_4. At once, not in the ready handler, it resets
                // width, height and display on images in columns-box (unless the box has class
                // zoom-image) and adds img-responsive, so only images already in the page at that
                // point are changed.
                System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
                __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n        <script type=\"text/javascript\">\n            $(function () { $(\'#heading\').sidebar(); });\n            $(\"#columns-box:not(.zoom-image)\")\n                .find(\"img\")\n                // CSS default values:\n                .css(\"width\", \"auto\")\n                .css(\"height\", \"auto\")\n                .css(\"display\", \"inline\")\n                // add responsive\n                .addClass(\"img-responsive\");\n        </script>\n    "));
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Renders the Spinner partial view through the MVC Html helper, then writes a script that
        /// calls spinner.acquire(), so the script expects the partial to have defined spinner
        /// first.
        /// </summary>
        private void __Render__bctrl_8(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
#pragma warning disable 612, 618
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(this.Html)), "Spinner");
            __output.Write("<script>\n        spinner.acquire();\n    </script>\n");
        }
        
        /// <summary>
        /// The Spinner region has no child controls; its output comes entirely from the render
        /// delegate.
        /// </summary>
        private void __BuildControl__bctrl_8(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_8));
        }

        /// <summary>
        /// Renders the BriefingModalWindow partial first and then the child's Briefing_Content
        /// placeholder, which is Controls[0] because __BuildControl__bctrl_9 adds it as the only
        /// child.
        /// </summary>
        private void __Render__bctrl_9(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
#pragma warning disable 612, 618
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(this.Html)), "BriefingModalWindow");
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n");
        }
        
        /// <summary>
        /// Builds the content placeholder before attaching the render delegate, so Controls[0]
        /// exists when __Render__bctrl_9 runs.
        /// </summary>
        private void __BuildControl__bctrl_9(System.Web.UI.Control __ctrl)
        {
            this.__BuildControl_Briefing_Content();
            System.Web.UI.IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(this.Briefing_Content);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_9));
        }
        
        /// <summary>
        /// Same lookup-and-instantiate steps as the Briefing_Head builder, for the Briefing_Content
        /// ID.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Content()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Content = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Content";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Content"]));
            }
            if ((this.__Template_Briefing_Content != null))
            {
                this.__Template_Briefing_Content.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Passes the child's Briefing_Panel content through to the outer region of the same name.
        /// </summary>
        private void __BuildControl__bctrl_10(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Briefing_Panel();
            __parser.AddParsedSubObject(this.Briefing_Panel);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Same lookup-and-instantiate steps as the Briefing_Head builder, for the Briefing_Panel
        /// ID.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Panel()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Panel = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_Panel";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_Panel = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Panel"]));
            }
            if ((this.__Template_Briefing_Panel != null))
            {
                this.__Template_Briefing_Panel.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Passes the child's Briefing_ContentFooter content through; it is the last region
        /// registered in __BuildControlTree.
        /// </summary>
        private void __BuildControl__bctrl_11(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Briefing_ContentFooter();
            __parser.AddParsedSubObject(this.Briefing_ContentFooter);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Same lookup-and-instantiate steps as the Briefing_Head builder, for the
        /// Briefing_ContentFooter ID.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_ContentFooter()
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_ContentFooter = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Briefing_ContentFooter";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_ContentFooter = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_ContentFooter"]));
            }
            if ((this.__Template_Briefing_ContentFooter != null))
            {
                this.__Template_Briefing_ContentFooter.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// The base initialization runs first, then the string resource pointer is set, and the
        /// control tree is built last, so the master file and content templates are in place before
        /// the outer master is applied.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Hands the shared static resource object to the base page, starting at offset 0, for
            // writing literal text during rendering.
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }

        /// <summary>
        /// Static, so one resource object serves every instance of this page.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Static, so after the first instance is constructed every later instance sees true.
        /// </summary>
        private static bool __initialized = false;

        /// <summary>
        /// Backing store for AutoHandlers; being static, a value written through any instance is
        /// seen by all of them.
        /// </summary>
        private static int __autoHandlers;
    }
}
