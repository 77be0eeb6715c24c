namespace Calvanex.Exam.Views.LmsIntegration
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Routing;
    using System.Web.Mvc;
    
    
    public partial class CloseWindowPage : System.Web.Mvc.ViewPage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler
    {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        public CloseWindowPage()
        {
            this.AppRelativeVirtualPath = "~/Views/LmsIntegration/CloseWindow.aspx";
            if ((global::Calvanex.Exam.Views.LmsIntegration.CloseWindowPage.@__initialized == false))
            {
                string[] dependencies;
                dependencies = new string [] {
                        "/Views/Shared/Popup.master",
                        "~/Views/LmsIntegration/CloseWindow.aspx"};
                global::Calvanex.Exam.Views.LmsIntegration.CloseWindowPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Exam.Views.LmsIntegration.CloseWindowPage.@__initialized = true;
            }
        }
        
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return global::Calvanex.Exam.Views.LmsIntegration.CloseWindowPage.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Exam.Views.LmsIntegration.CloseWindowPage.@__autoHandlers = value;
            }
        }
        
        void @__Render__bctrl_8(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control @__parameterContainer)
        {
            @__output.Write("\n    ");
            this.@Page.@Title = global::Calvanex.I18N.Calvanex.Exam.CloseWindowTitle;
        }
        
        void @__BuildControl__bctrl_8(global::System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_8);
        }
        
        void @__BuildControl__bctrl_9(global::System.Web.UI.Control @__ctrl)
        {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <style>\n        .logo {\n            display: block; \n            float: le" +
                        "ft; \n            z-index: 9999; \n            width: 100%\n        }\n\n        #e" +
                        "xam-result-container{\n            position:absolute;\n            top:0;\n     " +
                        "       bottom:0;\n            left:0;\n            right:0;\n            overf" +
                        "low:hidden;\n            z-index:-1\n        }\n        #exam-result-table {\n " +
                        "           display: table; \n            width: 100%; \n            height: 1" +
                        "00%;\n        }\n        #exam-result-table-cell {\n            display: table-c" +
                        "ell; \n            text-align: center; \n            vertical-align: middle;" +
                        "\n        }\n        #exam-result-content {\n            font-weight: bold;\n   " +
                        "         margin: 50px 30px 0 30px;\n            max-width: 500px;\n            " +
                        "display: inline-block;\n        }\n    </style>\n"));
        }
        
        void @__Render__bctrl_10(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control @__parameterContainer)
        {
            @__output.Write("\n    <div id=\"exam-result-container\">\n        <div id=\"exam-result-table\">\n    " +
                    "        <div id=\"exam-result-table-cell\">\n                <div class=\"logo\">\n   " +
                    "                 <img src=\"/Content/Images/logo.gif\" alt=\"\" />\n              " +
                    "  </div>\n                <div>\n                    <p id=\"exam-result-content\"" +
                    ">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Exam.CloseWindow);
            @__output.Write("</p>\n                </div>\n            </div>\n        </div>\n    </div>\n");
        }
        
        void @__BuildControl__bctrl_10(global::System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_10);
        }
        
        void @__BuildControlTree(global::Calvanex.Exam.Views.LmsIntegration.CloseWindowPage @__ctrl)
        {
            this.@MasterPageFile = "/Views/Shared/Popup.master";
            this.@InitializeCulture();
            this.@AddContentTemplate("Calvanex_Head", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__bctrl_8));
            global::System.Web.UI.IParserAccessor @__pa = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__pa.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.@AddContentTemplate("Calvanex_Css", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__bctrl_9));
            @__pa.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.@AddContentTemplate("Calvanex_Body", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__bctrl_10));
        }
        
        protected override void @FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Exam.Views.LmsIntegration.CloseWindowPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.@AddWrappedFileDependencies(global::Calvanex.Exam.Views.LmsIntegration.CloseWindowPage.@__fileDependencies);
            this.@Request.@ValidateInput();
        }
        
        public override int GetTypeHashCode()
        {
            return 972313631;
        }
    }
}
