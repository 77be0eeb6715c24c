namespace Calvanex.Prepare.Views.Shared
{
    using global::System;
    using global::System.Collections;
    using global::System.Text;
    using global::System.Text.RegularExpressions;
    using global::System.Linq;
    using global::System.Collections.Generic;
    using global::System.Web;
    using global::System.Web.UI;
    using global::System.Web.UI.HtmlControls;
    using global::System.Web.UI.WebControls;
    
    
    public partial class MobileAppMasterPage : global::Calvanex.Core.Mvc.CalvanexViewMasterPage<global::Calvanex.Prepare.ViewModels.Content.MobileAppViewModel>
    {
        private static bool __initialized;
        
        private static object @__stringResource;
        
        private static int __autoHandlers;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Prepare_MobileApp_Sidebar;

        private global::System.Web.UI.ITemplate __Template_Calvanex_Prepare_MobileApp_Sidebar;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Prepare_MobileApp_Breadcrumb;

        private global::System.Web.UI.ITemplate __Template_Calvanex_Prepare_MobileApp_Breadcrumb;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Prepare_MobileApp_Content;

        private global::System.Web.UI.ITemplate __Template_Calvanex_Prepare_MobileApp_Content;
        
        public MobileAppMasterPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/MobileApp.master";
            if ((global::Calvanex.Prepare.Views.Shared.MobileAppMasterPage.@__initialized == false))
            {
                global::Calvanex.Prepare.Views.Shared.MobileAppMasterPage.@__initialized = true;
            }
            global::System.Collections.IList __parameterList = this.ContentPlaceHolders;
            __parameterList.Add("calvanex_prepare_mobileapp_sidebar");
            __parameterList.Add("calvanex_prepare_mobileapp_breadcrumb");
            __parameterList.Add("calvanex_prepare_mobileapp_content");
        }
        
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return global::Calvanex.Prepare.Views.Shared.MobileAppMasterPage.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Prepare.Views.Shared.MobileAppMasterPage.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Prepare_MobileApp_Sidebar
        {
            get
            {
                return this.__Template_Calvanex_Prepare_MobileApp_Sidebar;
            }
            set
            {
                this.__Template_Calvanex_Prepare_MobileApp_Sidebar = value;
            }
        }
        
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Prepare_MobileApp_Breadcrumb
        {
            get
            {
                return this.__Template_Calvanex_Prepare_MobileApp_Breadcrumb;
            }
            set
            {
                this.__Template_Calvanex_Prepare_MobileApp_Breadcrumb = value;
            }
        }
        
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Prepare_MobileApp_Content
        {
            get
            {
                return this.__Template_Calvanex_Prepare_MobileApp_Content;
            }
            set
            {
                this.__Template_Calvanex_Prepare_MobileApp_Content = value;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__BuildControlTree(global::Calvanex.Prepare.Views.Shared.MobileAppMasterPage @__ctrl)
        {
            @__ctrl.MasterPageFile = "~/Views/Shared/Prepare.master";
            this.AddContentTemplate("Calvanex_Prepare_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control66)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Prepare_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control67)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Prepare_Navigation", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control68)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Prepare_Sidebar", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control69)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Prepare_Breadcrumb", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control70)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Prepare_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control71)));
        }

        private void @__Render__control66(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    ");
            global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/prepare/css");
        }

        private void @__BuildControl__control66(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control66));
        }

        private void @__Render__control67(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    ");
            global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/prepare/js");
        }

        private void @__BuildControl__control67(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control67));
        }

        private void @__Render__control68(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n\t");
            if ((this.Model.IsTraining == true)) {
                global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/prepare/layout/training-navigation", new System.Collections.Generic.Dictionary<string, object>() {
                            {
                                "ActiveLink", "mobile-licenses"
                            },
                            {
                                "CostumStyle", new System.Collections.Generic.Dictionary<string, string>() {
                                        {
                                            "mobile-licenses", "mobile-app-navigation"
                                        }}}});
            }
            else {
                global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/prepare/layout/navigation", new System.Collections.Generic.Dictionary<string, object>() {
                            {
                                "ActiveLink", "mobile-licenses"
                            },
                            {
                                "CostumStyle", new System.Collections.Generic.Dictionary<string, string>() {
                                        {
                                            "mobile-licenses", "mobile-app-navigation"
                                        }}}});
            }
        }

        private void @__BuildControl__control68(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control68));
        }

        private void @__BuildControl__control69(System.Web.UI.Control @__ctrl)
        {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    "));
            this.@__BuildControl_Calvanex_Prepare_MobileApp_Sidebar();
            @__parser.AddParsedSubObject(this.Calvanex_Prepare_MobileApp_Sidebar);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }

        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Prepare_MobileApp_Sidebar()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Prepare_MobileApp_Sidebar = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Prepare_MobileApp_Sidebar";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Prepare_MobileApp_Sidebar = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Prepare_MobileApp_Sidebar"]));
            }
            if ((this.__Template_Calvanex_Prepare_MobileApp_Sidebar != null))
            {
                this.__Template_Calvanex_Prepare_MobileApp_Sidebar.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }

        private void @__BuildControl__control70(System.Web.UI.Control @__ctrl)
        {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    "));
            this.@__BuildControl_Calvanex_Prepare_MobileApp_Breadcrumb();
            @__parser.AddParsedSubObject(this.Calvanex_Prepare_MobileApp_Breadcrumb);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }

        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Prepare_MobileApp_Breadcrumb()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Prepare_MobileApp_Breadcrumb = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Prepare_MobileApp_Breadcrumb";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Prepare_MobileApp_Breadcrumb = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Prepare_MobileApp_Breadcrumb"]));
            }
            if ((this.__Template_Calvanex_Prepare_MobileApp_Breadcrumb != null))
            {
                this.__Template_Calvanex_Prepare_MobileApp_Breadcrumb.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }

        private void @__BuildControl__control71(System.Web.UI.Control @__ctrl)
        {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    "));
            this.@__BuildControl_Calvanex_Prepare_MobileApp_Content();
            @__parser.AddParsedSubObject(this.Calvanex_Prepare_MobileApp_Content);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }

        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Calvanex_Prepare_MobileApp_Content()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Prepare_MobileApp_Content = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Prepare_MobileApp_Content";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Prepare_MobileApp_Content = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Prepare_MobileApp_Content"]));
            }
            if ((this.__Template_Calvanex_Prepare_MobileApp_Content != null))
            {
                this.__Template_Calvanex_Prepare_MobileApp_Content.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
        }
    }
}
