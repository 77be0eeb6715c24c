namespace Calvanex.Views.Shared
{
    using System.Collections;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public partial class BriefingTouchWithSidebarAndPanelMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage
    {
        private static bool @__initialized;
        private static object @__stringResource;
        private static int @__autoHandlers;

        #region Control tree
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Head;
        private System.Web.UI.ITemplate __Template_Briefing_Head;
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Css;
        private System.Web.UI.ITemplate __Template_Briefing_Css;
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Js;
        private System.Web.UI.ITemplate __Template_Briefing_Js;
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Sidebar;
        private System.Web.UI.ITemplate __Template_Briefing_Sidebar;
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_SidebarFooter;
        private System.Web.UI.ITemplate __Template_Briefing_SidebarFooter;
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_SidebarBottom;
        private System.Web.UI.ITemplate __Template_Briefing_SidebarBottom;
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_SidebarPagerEnablingJs;
        private System.Web.UI.ITemplate __Template_Briefing_SidebarPagerEnablingJs;
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Spinner;
        private System.Web.UI.ITemplate __Template_Briefing_Spinner;
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Content;
        private System.Web.UI.ITemplate __Template_Briefing_Content;
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Panel;
        private System.Web.UI.ITemplate __Template_Briefing_Panel;
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_ContentFooter;
        private System.Web.UI.ITemplate __Template_Briefing_ContentFooter;
        #endregion

        public BriefingTouchWithSidebarAndPanelMasterPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/BriefingTouchWithSidebarAndPanel.master";
            if ((__initialized == false))
            {
                __initialized = true;
            }
            System.Collections.IList __placeHolders = this.ContentPlaceHolders;
            __placeHolders.Add("briefing_head");
            __placeHolders.Add("briefing_css");
            __placeHolders.Add("briefing_js");
            __placeHolders.Add("briefing_sidebar");
            __placeHolders.Add("briefing_sidebarfooter");
            __placeHolders.Add("briefing_sidebarbottom");
            __placeHolders.Add("briefing_sidebarpagerenablingjs");
            __placeHolders.Add("briefing_spinner");
            __placeHolders.Add("briefing_content");
            __placeHolders.Add("briefing_panel");
            __placeHolders.Add("briefing_contentfooter");
        }

        static BriefingTouchWithSidebarAndPanelMasterPage()
        {
        }
    
        #region Template properties
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Head
        {
            get { return __Template_Briefing_Head; }
            set { __Template_Briefing_Head = value; }
        }
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Css
        {
            get { return __Template_Briefing_Css; }
            set { __Template_Briefing_Css = value; }
        }
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Js
        {
            get { return __Template_Briefing_Js; }
            set { __Template_Briefing_Js = value; }
        }
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Sidebar
        {
            get { return __Template_Briefing_Sidebar; }
            set { __Template_Briefing_Sidebar = value; }
        }
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarFooter
        {
            get { return __Template_Briefing_SidebarFooter; }
            set { __Template_Briefing_SidebarFooter = value; }
        }
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarBottom
        {
            get { return __Template_Briefing_SidebarBottom; }
            set { __Template_Briefing_SidebarBottom = value; }
        }
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarPagerEnablingJs
        {
            get { return __Template_Briefing_SidebarPagerEnablingJs; }
            set { __Template_Briefing_SidebarPagerEnablingJs = value; }
        }
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Spinner
        {
            get { return __Template_Briefing_Spinner; }
            set { __Template_Briefing_Spinner = value; }
        }
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Content
        {
            get { return __Template_Briefing_Content; }
            set { __Template_Briefing_Content = value; }
        }
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Panel
        {
            get { return __Template_Briefing_Panel; }
            set { __Template_Briefing_Panel = value; }
        }
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_ContentFooter
        {
            get { return __Template_Briefing_ContentFooter; }
            set { __Template_Briefing_ContentFooter = value; }
        }
        #endregion
    
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    
        private void __BuildControlTree(BriefingTouchWithSidebarAndPanelMasterPage __ctrl)
        {
            __ctrl.MasterPageFile = "~/Views/Shared/BriefingTouchWithSidebar.master";
    
    
            AddContentTemplate("Briefing_Head", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_23));
            System.Web.UI.IParserAccessor __parser = __ctrl;            
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_24));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            AddContentTemplate("Briefing_Js", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_25));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            AddContentTemplate("Briefing_Sidebar", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_26));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            AddContentTemplate("Briefing_SidebarFooter", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_27));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            AddContentTemplate("Briefing_SidebarBottom", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_28));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            AddContentTemplate("Briefing_SidebarPagerEnablingJs", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_29));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            AddContentTemplate("Briefing_Spinner", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_30));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_31));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            AddContentTemplate("Briefing_ContentFooter", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_32));
        }
        private void __BuildControl__bctrl_23(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
    
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
                __BuildControl_Briefing_Head();
            
                __parser.AddParsedSubObject(this.Briefing_Head);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Head()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
    
            Briefing_Head = @__ctrl;
            
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Head";
            if ((this.ContentTemplates != null))
            {
            __Template_Briefing_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Head"]));
            }
            if ((__Template_Briefing_Head != null))
            {
            __Template_Briefing_Head.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        private void __BuildControl__bctrl_24(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
    
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
                __BuildControl_Briefing_Css();
            
                __parser.AddParsedSubObject(this.Briefing_Css);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Css()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
    
            Briefing_Css = @__ctrl;
            
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Css";
            if ((this.ContentTemplates != null))
            {
            __Template_Briefing_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Css"]));
            }
            if ((__Template_Briefing_Css != null))
            {
            __Template_Briefing_Css.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        private void __BuildControl__bctrl_25(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
    
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
                __BuildControl_Briefing_Js();
            
                __parser.AddParsedSubObject(this.Briefing_Js);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Js()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
    
            Briefing_Js = @__ctrl;
            
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Js";
            if ((this.ContentTemplates != null))
            {
            __Template_Briefing_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Js"]));
            }
            if ((__Template_Briefing_Js != null))
            {
            __Template_Briefing_Js.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        private void __BuildControl__bctrl_26(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
    
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
                __BuildControl_Briefing_Sidebar();
            
                __parser.AddParsedSubObject(this.Briefing_Sidebar);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Sidebar()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
    
            Briefing_Sidebar = @__ctrl;
            
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Sidebar";
            if ((this.ContentTemplates != null))
            {
            __Template_Briefing_Sidebar = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Sidebar"]));
            }
            if ((__Template_Briefing_Sidebar != null))
            {
            __Template_Briefing_Sidebar.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        private void __BuildControl__bctrl_27(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
    
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
                __BuildControl_Briefing_SidebarFooter();
            
                __parser.AddParsedSubObject(this.Briefing_SidebarFooter);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarFooter()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
    
            Briefing_SidebarFooter = @__ctrl;
            
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_SidebarFooter";
            if ((this.ContentTemplates != null))
            {
            __Template_Briefing_SidebarFooter = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarFooter"]));
            }
            if ((__Template_Briefing_SidebarFooter != null))
            {
            __Template_Briefing_SidebarFooter.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        private void __BuildControl__bctrl_28(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
    
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
                __BuildControl_Briefing_SidebarBottom();
            
                __parser.AddParsedSubObject(this.Briefing_SidebarBottom);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarBottom()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
    
            Briefing_SidebarBottom = @__ctrl;
            
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_SidebarBottom";
            if ((this.ContentTemplates != null))
            {
            __Template_Briefing_SidebarBottom = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarBottom"]));
            }
            if ((__Template_Briefing_SidebarBottom != null))
            {
            __Template_Briefing_SidebarBottom.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        private void __BuildControl__bctrl_29(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
    
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
                __BuildControl_Briefing_SidebarPagerEnablingJs();
            
                __parser.AddParsedSubObject(this.Briefing_SidebarPagerEnablingJs);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarPagerEnablingJs()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
    
            Briefing_SidebarPagerEnablingJs = @__ctrl;
            
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_SidebarPagerEnablingJs";
            if ((this.ContentTemplates != null))
            {
            __Template_Briefing_SidebarPagerEnablingJs = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarPagerEnablingJs"]));
            }
            if ((__Template_Briefing_SidebarPagerEnablingJs != null))
            {
            __Template_Briefing_SidebarPagerEnablingJs.InstantiateIn(@__ctrl);
            }
            else
            {
                System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
    
                __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n        <script type=\"text/javascript\">\n            $(function() { $(\'#sidebar" +
                        "\').sidebar() });\n        </script>\n    "));
            }
            return @__ctrl;
        }
        private void __BuildControl__bctrl_30(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
    
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
                __BuildControl_Briefing_Spinner();
            
                __parser.AddParsedSubObject(this.Briefing_Spinner);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Spinner()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
    
            Briefing_Spinner = @__ctrl;
            
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Spinner";
            if ((this.ContentTemplates != null))
            {
            __Template_Briefing_Spinner = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Spinner"]));
            }
            if ((__Template_Briefing_Spinner != null))
            {
            __Template_Briefing_Spinner.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        private void __BuildControl__bctrl_31(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
    
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
                __BuildControl_Briefing_Content();
            
                __parser.AddParsedSubObject(this.Briefing_Content);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <div class=\"panel\">\n        <div class=\"panel-button-bg\">\n         " +
                    "   <div class=\"panel-button-wrapper\">\n                <div class=\"panel-button" +
                    "\">\n                </div>\n            </div>\n        </div>\n        <div" +
                    " class=\"panel-content\">\n            "));
            
                __BuildControl_Briefing_Panel();
            
                __parser.AddParsedSubObject(this.Briefing_Panel);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n        </div>\n    </div>\n"));
        
        }
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Content()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
    
            Briefing_Content = @__ctrl;
            
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Content";
            if ((this.ContentTemplates != null))
            {
            __Template_Briefing_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Content"]));
            }
            if ((__Template_Briefing_Content != null))
            {
            __Template_Briefing_Content.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Panel()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
    
            Briefing_Panel = @__ctrl;
            
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Panel";
            if ((this.ContentTemplates != null))
            {
            __Template_Briefing_Panel = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Panel"]));
            }
            if ((__Template_Briefing_Panel != null))
            {
            __Template_Briefing_Panel.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        private void __BuildControl__bctrl_32(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
    
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
                __BuildControl_Briefing_ContentFooter();
            
                __parser.AddParsedSubObject(this.Briefing_ContentFooter);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_ContentFooter()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
    
            Briefing_ContentFooter = @__ctrl;
            
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_ContentFooter";
            if ((this.ContentTemplates != null))
            {
            __Template_Briefing_ContentFooter = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_ContentFooter"]));
            }
            if ((__Template_Briefing_ContentFooter != null))
            {
            __Template_Briefing_ContentFooter.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
    
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }

        #region Overrides
    
        [System.Obsolete()]
        protected override int AutoHandlers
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
    
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        #endregion
    }
}

// A repeat of CatalogueTemplatesUserControl: CatalogueTemplates.ascx.cs holds the built copy.
#if REPEATED_VIEW_COPY
namespace Calvanex.Views.Shared
{
    using System.Collections;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    public class CatalogueTemplatesUserControl : System.Web.Mvc.ViewUserControl
    {
        private static bool @__initialized;
        private static object @__stringResource;
        private static int @__autoHandlers;

        public CatalogueTemplatesUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/CatalogueTemplates.ascx";
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }

        static CatalogueTemplatesUserControl()
        {
        }

        private void __BuildControlTree(CatalogueTemplatesUserControl __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<script id=\"defaultMaterialNameTemplate\" type=\"text/html\">\n\t<span data-bind=\"" +
                    "text: code\"></span>&nbsp;<span data-bind=\"text: name\"></span>\n</script>\t\n\t" +
                    "\t\n<script id=\"materialTemplate\" type=\"text/html\">\n\t<li data-bind=\"attr: { " +
                    "\'class\': listItemClass }\">\n\t\t<div class=\"gap\">&nbsp;</div>\n\t\t<div class=\"no" +
                    "de-caption\">\n\t\t\t<!-- ko if: $root.showCheckBoxes -->\n\t\t\t<input type=\"checkbox" +
                    "\" class=\"checker\" data-bind=\"attr: { name: $root.checkBoxesName, value: id }, chec" +
                    "ked: selected\" />\n\t\t\t<!-- /ko -->\n\t\t\t<div data-bind=\"attr: { \'class\': iconCla" +
                    "ss }\"></div>\n\t\n\t\t\t<!-- ko ifnot: $root.materialTemplate -->\n\t\t\t<div data-bin" +
                    "d=\"html: caption\" class=\"material-name\"></div>\n\t\t\t<!-- /ko -->\n\t\n\t\t\t<!-- ko " +
                    "if: $root.materialTemplate -->\n\t\t\t<div data-bind=\"template: { name: $root.materi" +
                    "alTemplate, data: $data }\" class=\"material-name\"></div>\n\t\t\t<!-- /ko -->\n\t\t</div" +
                    ">\n\t</li>\t\n</script>\t\n\n<script id=\"nodeTemplate\" type=\"text/html\">\n\t<li data-bind" +
                    "=\"attr: { \'class\': listItemClass }\">\t\t\t\n\t\t<div class=\"node-caption\">\n\t\t\t<!-- k" +
                    "o if: available -->\n\t\t\t<div data-bind=\"attr: { \'class\': expandeeClass }, click: $r" +
                    "oot.toggleExpand\"></div>\n\t\t\t<!-- /ko -->\n\t\t\t<div class=\"gap\">&nbsp;</div>\n\t\n\t\t\t<" +
                    "!-- ko if: available -->\n\t\t\t\t<!-- ko if: $root.showCheckBoxes -->\n\t\t\t\t<inp" +
                    "ut type=\"checkbox\" class=\"checker\" data-bind=\"checked: checked\" />\n\t\t\t\t<!-- /ko" +
                    " -->\n\t\t\t\t<div data-bind=\"attr: { \'class\': nodeNameClass }\">\n\t\t\t\t\t<span data-b" +
                    "ind=\"text: name, click: $root.toggleExpand\"></span>\n\t\t\t\t</div>\n\t\t\t<!-- /ko -->\n" +
                    "\t\n\t\t\t<!-- ko ifnot: available -->\n\t\t\t<div data-bind=\"attr: { \'class\': nodeNameCl" +
                    "ass }\">\n\t\t\t\t<span data-bind=\"text: name\"></span>\n\t\t\t</div>\n\t\t\t<!-- /ko -->\n\t" +
                    "\t</div>\n\t\t\n\t\t<div style=\"clear:both;\"></div>\n\t\n\t\t<!-- ko ifnot: dynamicCon" +
                    "tent -->\n\t\t<ul data-bind=\"template: { name: template, foreach: templateData }, at" +
                    "tr: { \'class\': subListClass }, visible: expanded\">\t\t\t\n\t\t</ul>\n\t\t<!-- /ko -->\n" +
                    "\t\n\t\t<!-- ko if: dynamicContent -->\n\t\t<!-- ko if: dynamicData -->\n\t\t<div data-" +
                    "bind=\"visible: expanded\">\n\t\t\t<div data-bind=\"template: { name: $root.dynamicConte" +
                    "ntTemplate, data: dynamicData }\">\t\t\t\n\t\t\t</div>\n\t\t</div>\n\t\t<!-- /ko -->\n\t" +
                    "\t<!-- /ko -->\n\t</li>\n</script>\t\n\n"));
    

        }
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }

        #region Overrides
    
        [System.Obsolete()]
        protected override int AutoHandlers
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
    
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
    
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        #endregion
    }
}
#endif
#pragma warning restore 1591
