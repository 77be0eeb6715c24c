using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.Mvc;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

namespace Calvanex.Main.Views.Shared
{
    public class RegisterMasterPage: CalvanexViewMasterPage
    {
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        public RegisterMasterPage()
        {
            AppRelativeVirtualPath = "~/Views/Shared/Register.master";
            if (!__initialized)
            {
                __initialized = true;
            }
            IList placeHolders = ContentPlaceHolders;
            placeHolders.Add("calvanex_register_head");
            placeHolders.Add("calvanex_register_js");
            placeHolders.Add("calvanex_register_css");
            placeHolders.Add("calvanex_register_content");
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

        private void __BuildControlTree(RegisterMasterPage __ctrl)
        {
            __ctrl.MasterPageFile = "~/Views/Shared/Admin.master";
            AddContentTemplate(@"Calvanex_Admin_Head", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_9)));
            IParserAccessor __parser1 = ((IParserAccessor)(__ctrl));

            __parser1.AddParsedSubObject(new LiteralControl("\t\n\n"));
            
            AddContentTemplate("Calvanex_Admin_Js", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_10)));
            __parser1.AddParsedSubObject(new LiteralControl("\n\n"));
            
            AddContentTemplate("Calvanex_Admin_Css", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_11)));
            __parser1.AddParsedSubObject(new LiteralControl("\n\n"));
            
            AddContentTemplate("Calvanex_Admin_Sidebar", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_12)));
            __parser1.AddParsedSubObject(new LiteralControl("\n\n"));
            
            AddContentTemplate("Calvanex_Admin_Content", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__bctrl_13)));
            __parser1.AddParsedSubObject(new LiteralControl("\t\n\t"));
        }

        #endregion

        #region Control Rendering
        
        private void __Render__bctrl_10(HtmlTextWriter __output, Control parameterContainer)
        {
            
		__output.Write("\n    ");

		Platform.RenderExtensions("/virtual-scroll");
		Platform.RenderExtensions("/admin/register/js");
		parameterContainer.Controls[0].RenderControl(__output);
		
		__output.Write("\t\t\n");

        }
        #endregion

        #region Pagelets

        private void __BuildControl__bctrl_10(Control __ctrl)
        {
            __BuildControl_Calvanex_Register_Js();
            IParserAccessor __parser = ((IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(this.Calvanex_Register_Js);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__Render__bctrl_10));
        }
        #endregion

        private void __BuildControl__bctrl_11(Control __ctrl)
        {
            IParserAccessor __parser = ((IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new LiteralControl("\n\t"));
            
            __BuildControl_Calvanex_Register_Css();
            __parser.AddParsedSubObject(this.Calvanex_Register_Css);
            __parser.AddParsedSubObject(new LiteralControl("\t\t\n"));
        }

        private void __BuildControl__bctrl_12(Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__Render__bctrl_12));
        }

        #region Control Rendering
        
        private void __Render__bctrl_12(HtmlTextWriter __output, Control parameterContainer)
        {
            
		__output.Write("\n\t");

			   Platform.RenderSubNavigation("/admin/layout/navigation");
			
        }
        #endregion

        private void __BuildControl__bctrl_13(Control __ctrl)
        {
            IParserAccessor __parser = ((IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new LiteralControl("\t\t\n\t"));
            
            __BuildControl_Calvanex_Register_Content();
            __parser.AddParsedSubObject(this.Calvanex_Register_Content);
            __parser.AddParsedSubObject(new LiteralControl("\t\t\n"));
        }

        private void __BuildControl__bctrl_9(Control __ctrl)
        {
            IParserAccessor __parser = ((IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new LiteralControl("\n\t"));
            
            __BuildControl_Calvanex_Register_Head();
            __parser.AddParsedSubObject(this.Calvanex_Register_Head);
            __parser.AddParsedSubObject(new LiteralControl("\t\n"));
        }

        #region Control Initialisation

        private ContentPlaceHolder __BuildControl_Calvanex_Register_Head()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            this.Calvanex_Register_Head = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_Register_Head";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_Register_Head = (ITemplate)ContentTemplates["Calvanex_Register_Head"];
            }
            if (__Template_Calvanex_Register_Head != null)
            {
                __Template_Calvanex_Register_Head.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        private ContentPlaceHolder __BuildControl_Calvanex_Register_Js()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            this.Calvanex_Register_Js = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_Register_Js";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_Register_Js = (ITemplate)ContentTemplates["Calvanex_Register_Js"];
            }
            if (__Template_Calvanex_Register_Js != null)
            {
                __Template_Calvanex_Register_Js.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        private ContentPlaceHolder __BuildControl_Calvanex_Register_Css()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            this.Calvanex_Register_Css = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_Register_Css";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_Register_Css = (ITemplate)ContentTemplates["Calvanex_Register_Css"];
            }
            if (__Template_Calvanex_Register_Css != null)
            {
                __Template_Calvanex_Register_Css.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        private ContentPlaceHolder __BuildControl_Calvanex_Register_Content()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            this.Calvanex_Register_Content = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_Register_Content";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_Register_Content = (ITemplate)ContentTemplates["Calvanex_Register_Content"];
            }
            if (__Template_Calvanex_Register_Content != null)
            {
                __Template_Calvanex_Register_Content.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Register_Head;
        
        private ITemplate __Template_Calvanex_Register_Head;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Register_Head
        {
            get
            {
                return __Template_Calvanex_Register_Head;
            }
            set
            {
                __Template_Calvanex_Register_Head = value;
            }
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Register_Js;
        
        private ITemplate __Template_Calvanex_Register_Js;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Register_Js
        {
            get
            {
                return __Template_Calvanex_Register_Js;
            }
            set
            {
                __Template_Calvanex_Register_Js = value;
            }
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Register_Css;
        
        private ITemplate __Template_Calvanex_Register_Css;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Register_Css
        {
            get
            {
                return __Template_Calvanex_Register_Css;
            }
            set
            {
                __Template_Calvanex_Register_Css = value;
            }
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Register_Content;
        
        private ITemplate __Template_Calvanex_Register_Content;

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Register_Content
        {
            get
            {
                return __Template_Calvanex_Register_Content;
            }
            set
            {
                __Template_Calvanex_Register_Content = value;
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
