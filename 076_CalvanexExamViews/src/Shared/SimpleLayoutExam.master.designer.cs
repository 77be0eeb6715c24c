namespace Calvanex.Exam.Views.Shared
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;


    /// <summary>
    /// Provides a base for master pages that support compiled content files.
    /// </summary>
    /// <seealso cref="Calvanex.Core.Mvc.CalvanexViewMasterPage"/>
    public partial class SimpleLayoutExamMasterPage : global::Calvanex.Core.Mvc.CalvanexViewMasterPage
    {
        
        /// <summary>
        /// Creates a new instance of the SimpleLayoutExamMasterPage class.
        /// </summary>
        public SimpleLayoutExamMasterPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/SimpleLayoutExam.master";
            if ((global::Calvanex.Exam.Views.Shared.SimpleLayoutExamMasterPage.@__initialized == false))
            {
                global::Calvanex.Exam.Views.Shared.SimpleLayoutExamMasterPage.@__initialized = true;
            }
            global::System.Collections.IList __contentPlaceHolders = this.ContentPlaceHolders;
            __contentPlaceHolders.Add("calvanex_head");
            __contentPlaceHolders.Add("calvanex_js");
            __contentPlaceHolders.Add("calvanex_css");
            __contentPlaceHolders.Add("calvanex_topright");
            __contentPlaceHolders.Add("calvanex_status");
            __contentPlaceHolders.Add("calvanex_content");
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the logic in the Page_Load and Page_DataBind methods are automatically wired up to page events.
        /// </summary>
        /// <returns>
        /// true if the events should be automatically wired up; otherwise, false. The default is true.
        /// </returns>
        [global::System.Obsolete("The recommended alternative is to use strongly typed pages with the @ Control directiv" +
            "e\'s \'AutoEventWireup\' attribute (for example, AutoEventWireup=\"true\" or AutoEven" +
            "tWireup=\"false\"). Automatic detection of Page_Load and Page_DataBind methods is b" +
            "uilt-in when the \'AutoEventWireup\' attribute exists in the @ Page or @ Control di" +
            "rective. For more information, see http://go.microsoft.com/fwlink/?LinkId=309745."+
            "")]
        protected override int AutoHandlers
        {
            get
            {
                return SimpleLayoutExamMasterPage.__autoHandlers;
            }
            set
            {
                SimpleLayoutExamMasterPage.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Gets the <see cref="global::System.Web.HttpApplication"/> instance for the current Web request.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Gets the <see cref="global::System.Web.Profile.DefaultProfile"/> object for the current Web request.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Gets or sets the template which is rendered in the 'calvanex_head' content placeholder.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Head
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

        private global::System.Web.UI.ITemplate __Template_Calvanex_Head;

        /// <summary>
        /// Gets or sets the template which is rendered in the 'calvanex_js' content placeholder.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Js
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

        private global::System.Web.UI.ITemplate __Template_Calvanex_Js;
        /// <summary>
        /// Gets or sets the template which is rendered in the 'calvanex_css' content placeholder.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Css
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

        private global::System.Web.UI.ITemplate __Template_Calvanex_Css;

        /// <summary>
        /// Gets or sets the template which is rendered in the 'calvanex_topright' content placeholder.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_TopRight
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

        private global::System.Web.UI.ITemplate __Template_Calvanex_TopRight;

        /// <summary>
        /// Gets or sets the template which is rendered in the 'calvanex_status' content placeholder.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Status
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

        private global::System.Web.UI.ITemplate __Template_Calvanex_Status;

        /// <summary>
        /// Gets or sets the template which is rendered in the 'calvanex_content' content placeholder.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Content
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

        private global::System.Web.UI.ITemplate __Template_Calvanex_Content;

        /// <summary>
        /// The <see cref="global::System.Web.UI.WebControls.ContentPlaceHolder"/> instance named 'calvanex_head'.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Head;

        /// <summary>
        /// Creates the 'calvanex_head' content placeholder.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Head()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Head = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Head";
            if (this.ContentTemplates != null)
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
        /// The <see cref="global::System.Web.UI.WebControls.ContentPlaceHolder"/> instance named 'calvanex_js'.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Js;

        /// <summary>
        /// Creates the 'calvanex_js' content placeholder.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Js()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Js = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Js";
            if (this.ContentTemplates != null)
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
        /// The <see cref="global::System.Web.UI.WebControls.ContentPlaceHolder"/> instance named 'calvanex_css'.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Css;

        /// <summary>
        /// Creates the 'calvanex_css' content placeholder.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Css()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Css = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Css";
            if (this.ContentTemplates != null)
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
        /// The <see cref="global::System.Web.UI.WebControls.ContentPlaceHolder"/> instance named 'calvanex_topright'.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_TopRight;

        /// <summary>
        /// Creates the 'calvanex_topright' content placeholder.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_TopRight()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_TopRight = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_TopRight";
            if (this.ContentTemplates != null)
            {
                this.__Template_Calvanex_TopRight = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_TopRight"]));
            }
            if ((this.__Template_Calvanex_TopRight != null))
            {
                this.__Template_Calvanex_TopRight.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// The <see cref="global::System.Web.UI.WebControls.ContentPlaceHolder"/> instance named 'calvanex_status'.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Status;

        /// <summary>
        /// Creates the 'calvanex_status' content placeholder.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Status()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Status = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Status";
            if (this.ContentTemplates != null)
            {
                this.__Template_Calvanex_Status = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Status"]));
            }
            if ((this.__Template_Calvanex_Status != null))
            {
                this.__Template_Calvanex_Status.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// The <see cref="global::System.Web.UI.WebControls.ContentPlaceHolder"/> instance named 'calvanex_content'.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Content;

        /// <summary>
        /// Creates the 'calvanex_content' content placeholder.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Content()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Content = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Content";
            if (this.ContentTemplates != null)
            {
                this.__Template_Calvanex_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Content"]));
            }
            if ((this.__Template_Calvanex_Content != null))
            {
                this.__Template_Calvanex_Content.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Initializes the control.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Exam.Views.Shared.SimpleLayoutExamMasterPage __ctrl)
        {
            __ctrl.MasterPageFile = "~/Views/Shared/Popup.master";
            this.AddContentTemplate("Calvanex_Head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_42)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 1 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            
            #line default
            #line hidden

            #line 9 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"

            this.AddContentTemplate("Calvanex_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_43)));
            
            #line default
            #line hidden
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            
            #line 19 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"

            this.AddContentTemplate("Calvanex_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_44)));
            
            #line default
            #line hidden
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            
            #line 46 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"

            this.AddContentTemplate("Calvanex_Body", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_45)));
            
            #line default
            #line hidden
        }
        
        private void __BuildControl__bctrl_42(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 3 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
            #line default
            #line hidden
            
            #line 4 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            this.__BuildControl_Calvanex_Head();
            
            #line default
            #line hidden
            __parser.AddParsedSubObject(this.Calvanex_Head);
            
            #line 5 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            
            #line default
            #line hidden
        }
        
        private void __Render__bctrl_45(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    <div id=\"head\">\n        ");
            
            #line 4 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(((Calvanex.Core.Mvc.PlatformHelper<object>)(this.Platform)))), "/calvanex/layout/exam-header");
            
            #line default
            #line hidden
            parameterContainer.Controls[0].RenderControl(__output);
            
            #line 5 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            __output.Write("\n        ");
            
            #line default
            #line hidden
            parameterContainer.Controls[1].RenderControl(__output);
            
            #line 6 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            __output.Write("\n    </div>\n\n    <div id=\"main\" class=\"main-div calvanex-scrollbar\">\n        <div cl" +
                    "ass=\"main-content-div px-8\">\n            ");
            
            #line 10 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            parameterContainer.Controls[2].RenderControl(__output);
            
            #line default
            #line hidden

            #line 11 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            __output.Write("\n        </div>\n    </div>\n\n    <div id=\"foot\"></div>\n");
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Initializes the control.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(SimpleLayoutExamMasterPage.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
        
        private void __BuildControl__bctrl_43(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 11 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
            #line default
            #line hidden
            
            #line 12 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            this.__BuildControl_Calvanex_Js();
            
            #line default
            #line hidden
            __parser.AddParsedSubObject(this.Calvanex_Js);
            
            #line 13 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            
            #line default
            #line hidden
        }
        
        private void __BuildControl__bctrl_44(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 21 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            
            #line default
            #line hidden
            
            #line 22 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            this.__BuildControl_Calvanex_Css();
            
            #line default
            #line hidden
            __parser.AddParsedSubObject(this.Calvanex_Css);
            
            #line 23 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        body {\n            padding:0;\n        }\n    </style>\n"));
            
            #line default
            #line hidden
        }
        
        private void __BuildControl__bctrl_45(System.Web.UI.Control __ctrl)
        {
            
            #line 47 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            this.__BuildControl_Calvanex_TopRight();
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.Calvanex_TopRight);
            
            #line 48 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            this.__BuildControl_Calvanex_Status();
            
            #line default
            #line hidden
            __parser.AddParsedSubObject(this.Calvanex_Status);
            
            #line 49 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/SimpleLayoutExam.master"
            this.__BuildControl_Calvanex_Content();
            
            #line default
            #line hidden
            __parser.AddParsedSubObject(this.Calvanex_Content);
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_45));
        }
        
        static object @__stringResource;
        
        private static bool @__initialized;
        
        private static int __autoHandlers;
    }
}
