using System;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Calvanex.Core.Mvc;

namespace Calvanex.Views.Shared
{
    /// <summary>
    /// PopupMasterPage
    /// </summary>
    public class PopupMasterPage : CalvanexViewMasterPage
    {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        /// <summary>
        /// Calvanex_InitMetas control.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_InitMetas;
        
        private System.Web.UI.ITemplate __Template_Calvanex_InitMetas;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Body;
        
        private System.Web.UI.ITemplate __Template_Calvanex_Body;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Css;
        
        private System.Web.UI.ITemplate __Template_Calvanex_Css;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Head;
        
        private System.Web.UI.ITemplate __Template_Calvanex_Head;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Js;
        
        private System.Web.UI.ITemplate __Template_Calvanex_Js;
        
        /// <summary>
        /// PopupMasterPage Constructor
        /// </summary>
        public PopupMasterPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/Popup.master";
            if ((__initialized == false))
            {
                __initialized = true;
            }
            System.Collections.IList __contentPlaceHolderList = this.ContentPlaceHolders;
            __contentPlaceHolderList.Add("calvanex_initmetas");
            __contentPlaceHolderList.Add("calvanex_body");
            __contentPlaceHolderList.Add("calvanex_css");
            __contentPlaceHolderList.Add("calvanex_head");
            __contentPlaceHolderList.Add("calvanex_js");
        }
        
        [System.ObsoleteAttribute()]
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
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_InitMetas
        {
            get
            {
                return this.__Template_Calvanex_InitMetas;
            }
            set
            {
                this.__Template_Calvanex_InitMetas = value;
            }
        }

        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_Body
        {
            get
            {
                return this.__Template_Calvanex_Body;
            }
            set
            {
                this.__Template_Calvanex_Body = value;
            }
        }

        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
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

        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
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

        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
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
        /// <summary>
        /// Profile property.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// PopupMasterPage Initialize Component Method
        /// </summary>
        private void __BuildControlTree(PopupMasterPage __ctrl)
        {
            __ctrl.MasterPageFile = "~/Views/Shared/PopupWithoutToken.master";
            this.AddContentTemplate("Calvanex_InitMetas", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_50)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_51)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_52)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_53)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_54)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Warning", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_55)));
        }
        
        /// <summary>
        /// __BuildControl__bctrl_50 Method.
        /// </summary>
        private void __BuildControl__bctrl_50(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            @__ctrl1 = this.__BuildControl_Calvanex_InitMetas();
            __parser.AddParsedSubObject(@__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_InitMetas()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_InitMetas = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_InitMetas";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_InitMetas = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_InitMetas"]));
            }
            if ((this.__Template_Calvanex_InitMetas != null))
            {
                this.__Template_Calvanex_InitMetas.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControl__bctrl_51 Method.
        /// </summary>
        private void __BuildControl__bctrl_51(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            @__ctrl1 = this.__BuildControl_Calvanex_Body();
            __parser.AddParsedSubObject(@__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Body()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Body = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Body";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Body = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Body"]));
            }
            if ((this.__Template_Calvanex_Body != null))
            {
                this.__Template_Calvanex_Body.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControl__bctrl_52 Method.
        /// </summary>
        private void __BuildControl__bctrl_52(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            @__ctrl1 = this.__BuildControl_Calvanex_Css();
            __parser.AddParsedSubObject(@__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Css()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Css = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Css";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Css"]));
            }
            if ((this.__Template_Calvanex_Css != null))
            {
                this.__Template_Calvanex_Css.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControl__bctrl_53 Method.
        /// </summary>
        private void __BuildControl__bctrl_53(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            @__ctrl1 = this.__BuildControl_Calvanex_Head();
            __parser.AddParsedSubObject(@__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Head()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Head = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Head";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Head"]));
            }
            if ((this.__Template_Calvanex_Head != null))
            {
                this.__Template_Calvanex_Head.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControl__bctrl_54 Method.
        /// </summary>
        private void __BuildControl__bctrl_54(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            @__ctrl1 = this.__BuildControl_Calvanex_Js();
            __parser.AddParsedSubObject(@__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Js()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Js = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Js";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Calvanex_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Js"]));
            }
            if ((this.__Template_Calvanex_Js != null))
            {
                this.__Template_Calvanex_Js.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// __Render__bctrl_55 Method.
        /// </summary>
        private void __Render__bctrl_55 (System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    <script type=\"text/javascript\">\n        $(function() {\n            if (!$.O" +
                    "limp.cookiesEnabled()) {\n                var div = document.createElement(\"div\");" +
                    "\n                div.className = \'error-message no-feature-message\';\n             " +
                    "   div.style[\'width\'] = \'400px\';\n                div.style[\'margin-left\'] = \'-200px" +
                    "\';\n                div.innerHTML = \'");
            __output.Write(Calvanex.I18N.Calvanex.Error.NoCookie);
            __output.Write("\';\n                document.body.appendChild(div);\n            }\n        });\n    <" +
                    "/script>\n    <noscript>\n        <div class=\"error-message no-feature-message\" sty" +
                    "le=\"width: 400px; margin-left: -200px;\">");
            __output.Write(Calvanex.I18N.Calvanex.Error.NoScript);
            __output.Write("</div>\n    </noscript>\n");
        }
        private void __BuildControl__bctrl_55(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(this.__Render__bctrl_55);
        }
        
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
