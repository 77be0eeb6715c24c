using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;
using Calvanex.Main.I18N;

namespace Calvanex.Main.Views.Shared
{
    public class AdminMasterPage: CalvanexViewMasterPage
    {
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        public AdminMasterPage()
        {
            AppRelativeVirtualPath = "~/Views/Shared/Admin.master";
            if (!__initialized)
            {
                __initialized = true;
            }
            IList placeHolders = ContentPlaceHolders;
            placeHolders.Add("calvanex_admin_head");
            placeHolders.Add("calvanex_admin_js");
            placeHolders.Add("calvanex_admin_css");
            placeHolders.Add("calvanex_admin_sidebar");
            placeHolders.Add("calvanex_admin_content");
        }

        [Obsolete]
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

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }

        #region Control Tree

        private void __BuildControlTree(AdminMasterPage __ctrl)
        {
            __ctrl.MasterPageFile = "~/Views/Shared/Layout.master";
            AddContentTemplate(@"Calvanex_Head", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_1)));
            IParserAccessor __parser1 = ((IParserAccessor)(__ctrl));

            __parser1.AddParsedSubObject(new LiteralControl("\t\n\n"));
            
            AddContentTemplate("Calvanex_Js", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_2)));
            __parser1.AddParsedSubObject(new LiteralControl("\n\n"));
            
            AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_3)));
            __parser1.AddParsedSubObject(new LiteralControl("\n\n"));
            
            AddContentTemplate("Calvanex_Sidebar", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_4)));
            __parser1.AddParsedSubObject(new LiteralControl("\n\n"));
            
            AddContentTemplate("Calvanex_Navigation", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_5)));
            __parser1.AddParsedSubObject(new LiteralControl("\n\n"));
            
            AddContentTemplate("Calvanex_Status", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_6)));
            __parser1.AddParsedSubObject(new LiteralControl("\t\n\n"));
            
            AddContentTemplate("Calvanex_Content", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_7)));
            __parser1.AddParsedSubObject(new LiteralControl("\t\n\t"));
        }

        #endregion

        #region Control Rendering
        
        private void __Render__bctrl_5(HtmlTextWriter __output, Control parameterContainer)
        {
            
		__output.Write("\n\t");

			   Platform.RenderNavigation("/admin/layout/navigation");
			
        }
        #endregion

        #region Pagelets

        private void __BuildControl__bctrl_5(Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__Render__bctrl_5));
        }
        #endregion

        #region Control Rendering
        
        private void __Render__bctrl_6(HtmlTextWriter __output, Control parameterContainer)
        {
            
		__output.Write("\n\t");

			   using (Html.BeginForm("Logout", "Auth", new { returnUrl = string.Empty }, FormMethod.Post
			                                         , new { id = "logout-form" }))
			   {
			   }
			  
		__output.Write("<script type=\"text/javascript\">\n\tfunction logout() { $('#logout-form')[0].submit() }\n\t</script>\n\t\n\t<a class=\"status-link\" href=\"javascript: logout()\">\n\t\t<div class=\"icon icon-exit\"></div>\n\t\t<div class=\"text\">");

		__output.Write(Admin.Logout);
		
		__output.Write("</div>\n\t</a>\t\n");
			
        }
        #endregion

        #region Pagelets

        private void __BuildControl__bctrl_6(Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__Render__bctrl_6));
        }
        #endregion

        private void __BuildControl__bctrl_7(Control __ctrl)
        {
            IParserAccessor __parser = ((IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new LiteralControl("\n\t<script type=\"text/javascript\">\n\t$(function() { $('#head .navigation').olimpmenu() })\n\t</script>\t\n\t"));
            
            __BuildControl_Calvanex_Admin_Content();
            __parser.AddParsedSubObject(this.Calvanex_Admin_Content);
            __parser.AddParsedSubObject(new LiteralControl("\t\t\n"));
        }

        private void __BuildControl__bctrl_1(Control __ctrl)
        {
            IParserAccessor __parser = ((IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new LiteralControl("\n\t"));
            
            __BuildControl_Calvanex_Admin_Head();
            __parser.AddParsedSubObject(this.Calvanex_Admin_Head);
            __parser.AddParsedSubObject(new LiteralControl("\t\n"));
        }

        private void __BuildControl__bctrl_2(Control __ctrl)
        {
            IParserAccessor __parser = ((IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new LiteralControl("\t\n\t"));
            
            __BuildControl_Calvanex_Admin_Js();
            __parser.AddParsedSubObject(this.Calvanex_Admin_Js);
            __parser.AddParsedSubObject(new LiteralControl("\t\t\n"));
        }

        private void __BuildControl__bctrl_3(Control __ctrl)
        {
            IParserAccessor __parser = ((IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new LiteralControl("\n\t"));
            
            __BuildControl_Calvanex_Admin_Css();
            __parser.AddParsedSubObject(this.Calvanex_Admin_Css);
            __parser.AddParsedSubObject(new LiteralControl("\t\t\n"));
        }

        private void __BuildControl__bctrl_4(Control __ctrl)
        {
            IParserAccessor __parser = ((IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new LiteralControl("\n\t"));
            
            __BuildControl_Calvanex_Admin_Sidebar();
            __parser.AddParsedSubObject(this.Calvanex_Admin_Sidebar);
            __parser.AddParsedSubObject(new LiteralControl("\t\n"));
        }

        #region Control Initialisation

        private ContentPlaceHolder __BuildControl_Calvanex_Admin_Head()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            this.Calvanex_Admin_Head = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_Admin_Head";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_Admin_Head = (ITemplate)ContentTemplates["Calvanex_Admin_Head"];
            }
            if (__Template_Calvanex_Admin_Head != null)
            {
                __Template_Calvanex_Admin_Head.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        private ContentPlaceHolder __BuildControl_Calvanex_Admin_Js()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            this.Calvanex_Admin_Js = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_Admin_Js";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_Admin_Js = (ITemplate)ContentTemplates["Calvanex_Admin_Js"];
            }
            if (__Template_Calvanex_Admin_Js != null)
            {
                __Template_Calvanex_Admin_Js.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        private ContentPlaceHolder __BuildControl_Calvanex_Admin_Css()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            this.Calvanex_Admin_Css = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_Admin_Css";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_Admin_Css = (ITemplate)ContentTemplates["Calvanex_Admin_Css"];
            }
            if (__Template_Calvanex_Admin_Css != null)
            {
                __Template_Calvanex_Admin_Css.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        private ContentPlaceHolder __BuildControl_Calvanex_Admin_Sidebar()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            this.Calvanex_Admin_Sidebar = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_Admin_Sidebar";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_Admin_Sidebar = (ITemplate)ContentTemplates["Calvanex_Admin_Sidebar"];
            }
            if (__Template_Calvanex_Admin_Sidebar != null)
            {
                __Template_Calvanex_Admin_Sidebar.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        private ContentPlaceHolder __BuildControl_Calvanex_Admin_Content()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            this.Calvanex_Admin_Content = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_Admin_Content";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_Admin_Content = (ITemplate)ContentTemplates["Calvanex_Admin_Content"];
            }
            if (__Template_Calvanex_Admin_Content != null)
            {
                __Template_Calvanex_Admin_Content.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Admin_Head;
        
        private ITemplate __Template_Calvanex_Admin_Head;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Admin_Head
        {
            get
            {
                return __Template_Calvanex_Admin_Head;
            }
            set
            {
                __Template_Calvanex_Admin_Head = value;
            }
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Admin_Js;
        
        private ITemplate __Template_Calvanex_Admin_Js;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Admin_Js
        {
            get
            {
                return __Template_Calvanex_Admin_Js;
            }
            set
            {
                __Template_Calvanex_Admin_Js = value;
            }
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Admin_Css;
        
        private ITemplate __Template_Calvanex_Admin_Css;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Admin_Css
        {
            get
            {
                return __Template_Calvanex_Admin_Css;
            }
            set
            {
                __Template_Calvanex_Admin_Css = value;
            }
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Admin_Sidebar;
        
        private ITemplate __Template_Calvanex_Admin_Sidebar;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Admin_Sidebar
        {
            get
            {
                return __Template_Calvanex_Admin_Sidebar;
            }
            set
            {
                __Template_Calvanex_Admin_Sidebar = value;
            }
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Admin_Content;
        
        private ITemplate __Template_Calvanex_Admin_Content;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Admin_Content
        {
            get
            {
                return __Template_Calvanex_Admin_Content;
            }
            set
            {
                __Template_Calvanex_Admin_Content = value;
            }
        }
        #endregion

        #region Utility Functions

        protected HttpApplication ApplicationInstance { get {return Context.ApplicationInstance;} }
        #endregion

        #region Profile
        
        /// <summary>
        /// Представляет строго типизированный профиль сеанса, если профиль включен. В
        /// обратном случае — значение свойства равно null.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }

        #endregion
    }
}
