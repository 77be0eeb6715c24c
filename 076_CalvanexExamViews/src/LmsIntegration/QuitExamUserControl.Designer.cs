namespace Calvanex.Exam.Views.LmsIntegration {
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    using System;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuitExam.ascx"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    
    #line 5 "..\..\Views\LmsIntegration\QuitExam.ascx"
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Reflection.ObfuscationAttribute(Exclude=true)]
    public partial class QuitExamUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationViewModel> {
        #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
        private static bool __initialized;
        
        #line hidden
        
        #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
        private static object __stringResource;
        
        #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
        private static int __autoHandlers;
        
        #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
        public QuitExamUserControl() {
            #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
            this.AppRelativeVirtualPath = "~/Views/LmsIntegration/QuitExam.ascx";
            if ((global::Calvanex.Exam.Views.LmsIntegration.QuitExamUserControl.__initialized == false)) {
                global::Calvanex.Exam.Views.LmsIntegration.QuitExamUserControl.__initialized = true;
            }
        }
        
        #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Exam.Views.LmsIntegration.QuitExamUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Exam.Views.LmsIntegration.QuitExamUserControl.__autoHandlers = value;
            }
        }
        
        #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            #line 3 "..\..\Views\LmsIntegration\QuitExam.ascx"
            __output.Write("<script>    \n    function isPreliminaryScormExamFailed() {\n        var stat" +
                    "usName = scorm.version === \'2004\' ? \'cmi.objectives.0.success_status\' : \'cmi" +
                    ".objectives.0.status\';\n        return scorm.get(statusName) === \'failed\' && sco" +
                    "rm.get(\'cmi.objectives.0.id\') === \'preliminary-exam-objective\';\n    }\n\n    $(fun" +
                    "ction () {\n        var status = \"\",\n            statusParam = \"\";\n        s" +
                    "witch (scorm.version) {\n        case \"1.2\":\n            statusParam = \'cmi.co" +
                    "re.lesson_status\';\n            status = scorm.get(statusParam);\n            b" +
                    "reak;\n        case \"2004\":\n            statusParam = \'cmi.completion_status\';\n     " +
                    "       status = scorm.get(\'cmi.success_status\');\n            break;\n        }" +
                    "\n        \n        if (isPreliminaryScormExamFailed()) {\n            $(\'#exam-" +
                    "result-content\').text(\'");
            
            #line 12 "..\..\Views\LmsIntegration\QuitExam.ascx"
                                  __output.Write(Calvanex.I18N.Calvanex.Exam.PreliminaryNotPassed);
            
            #line default
            #line hidden
            
            #line 23 "..\..\Views\LmsIntegration\QuitExam.ascx"
            __output.Write("\');\n        } else if (status === \'completed\' || status === \'passed\') {\n   " +
                    "         $(\'#exam-result-content\').text(\'");
            
            #line 15 "..\..\Views\LmsIntegration\QuitExam.ascx"
                                    __output.Write(Calvanex.I18N.Calvanex.Exam.PassedProfile);
            
            #line default
            #line hidden
            
            #line 26 "..\..\Views\LmsIntegration\QuitExam.ascx"
            __output.Write("\');\n        } else if (status === \'failed\') {\n            $(\'#exam-result" +
                    "-content\').text(\'");
            
            #line 18 "..\..\Views\LmsIntegration\QuitExam.ascx"
                                     __output.Write(Calvanex.I18N.Calvanex.Exam.NotPassedProfile);
            
            #line default
            #line hidden
            
            #line 29 "..\..\Views\LmsIntegration\QuitExam.ascx"
            __output.Write("\');\n        } else {\n            scorm.set(statusParam, \'incomplete\');\n" +
                    "            $(\'#exam-result-content\').text(\'");
            
            #line 22 "..\..\Views\LmsIntegration\QuitExam.ascx"
                                        __output.Write(Calvanex.I18N.Calvanex.Exam.IncompleteCoursesProfile);
            
            #line default
            #line hidden
            
            #line 32 "..\..\Views\LmsIntegration\QuitExam.ascx"
            __output.Write("\');\n        }\n\n        scorm.quit();\n    });\n</script>\n\n<style>\n    .logo" +
                    " {\n         display: block; \n         float: left; \n         z-index: 999" +
                    "9; \n         width: 100%\n     }\n\n    #exam-result-container{\n        position:" +
                    "absolute;\n        top:0;\n        bottom:0;\n        left:0;\n        right:0;" +
                    "\n        overflow:hidden;\n        z-index:-1\n    }\n    #exam-result-table {\n" +
                    "        display: table; \n        width: 100%; \n        height: 100%;\n    }" +
                    "\n    #exam-result-table-cell {\n        display: table-cell; \n        text-alig" +
                    "n: center; \n        vertical-align: middle;\n    }\n    #exam-result-content {" +
                    "\n        font-weight: bold;\n        margin: 50px 30px 0 30px;\n        max-wid" +
                    "th: 500px;\n        display: inline-block;\n    }\n</style>\n\n<div id=\"exam-result" +
                    "-container\">\n    <div id=\"exam-result-table\">\n        <div id=\"exam-result-ta" +
                    "ble-cell\">\n            <div class=\"logo\">\n                 <img src=\"");
            
            #line 70 "..\..\Views\LmsIntegration\QuitExam.ascx"
                      __output.Write(Calvanex.Core.Extensibility.StaticHelper.VersionSuffixedContent(Url, "~/Content/Images/logo.gif", Model.CalvanexPath));
            
            #line default
            #line hidden
            
            #line 70 "..\..\Views\LmsIntegration\QuitExam.ascx"
                                                                                                                                         
            #line default
            #line hidden
            
            #line 105 "..\..\Views\LmsIntegration\QuitExam.ascx"
            __output.Write("\" alt=\"\" />\n            </div>\n            <div>\n                <p id=" +
                    "\"exam-result-content\"></p>\n            </div>\n        </div>\n    </div>\n</div>");
        }

        #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
        private static QuitExamUserControl __BuildControlTree(QuitExamUserControl __ctrl) {
            #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__ctrl.__RenderTree));

            #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
            return __ctrl;
        }
        
        #line 2 "..\..\Views\LmsIntegration\QuitExam.ascx"
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Exam.Views.LmsIntegration.QuitExamUserControl.__stringResource, 0);
            global::Calvanex.Exam.Views.LmsIntegration.QuitExamUserControl.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
