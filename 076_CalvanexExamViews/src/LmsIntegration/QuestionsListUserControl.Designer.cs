namespace Calvanex.Exam.Views.LmsIntegration {
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    using System;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    
    #line 5 "..\..\Views\LmsIntegration\QuestionsList.ascx"
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Reflection.ObfuscationAttribute(Exclude=true)]
    public partial class QuestionsListUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Exam.ViewModels.QuestionsListViewModel> {
        #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        private static bool __initialized;
        
        #line hidden
        
        #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        private static object __stringResource;
        
        #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        private static int __autoHandlers;
        
        #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        public QuestionsListUserControl() {
            #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            this.AppRelativeVirtualPath = "~/Views/LmsIntegration/QuestionsList.ascx";
            if ((global::Calvanex.Exam.Views.LmsIntegration.QuestionsListUserControl.__initialized == false)) {
                global::Calvanex.Exam.Views.LmsIntegration.QuestionsListUserControl.__initialized = true;
            }
        }
        
        #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Exam.Views.LmsIntegration.QuestionsListUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Exam.Views.LmsIntegration.QuestionsListUserControl.__autoHandlers = value;
            }
        }
        
        #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            #line 3 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write("<div class=\"questions\">\n<span style=\"float: left; margin-right: 6px;\">");
            
            #line 4 "..\..\Views\LmsIntegration\QuestionsList.ascx"
             __output.Write(Calvanex.I18N.Calvanex.Exam.Questions);
            
            #line default
            #line hidden
            
            #line 11 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write("</span>\n\n");
            
            #line 6 "..\..\Views\LmsIntegration\QuestionsList.ascx"
     foreach (var ticketInfoTask in Model.Tasks)
    { 
            
            #line default
            #line hidden
            
            #line 16 "..\..\Views\LmsIntegration\QuestionsList.ascx"
                
            
            #line default
            #line hidden
            
            #line 8 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        var classNames = string.Empty;
        
        if (ticketInfoTask.QuestionId == Model.CurrentQuestionId)
        {
            classNames = "active";
        }
        else if (ticketInfoTask.IsComplete)
        {
            classNames = "done";
        }                        
        
        
            
            #line default
            #line hidden
            
            #line 20 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        if (Model.NavigationAllowed) 
        { 
            
            #line default
            #line hidden
            
            #line 22 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write("<a class=\"");
            
            #line 23 "..\..\Views\LmsIntegration\QuestionsList.ascx"
             __output.Write(classNames); 
            
            #line default
            #line hidden
            
            #line 24 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write(" navigation-link\" data-ticket-info-task-id=\"");
            
            #line 24 "..\..\Views\LmsIntegration\QuestionsList.ascx"
                                                                   __output.Write(ticketInfoTask.TaskId);
            
            #line default
            #line hidden
            
            #line 25 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write("\" href=\"#\">");
            
            #line 25 "..\..\Views\LmsIntegration\QuestionsList.ascx"
                                            __output.Write(ticketInfoTask.Number);
            
            #line default
            #line hidden
            
            #line 26 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write("</a>\n        ");
            
            #line 26 "..\..\Views\LmsIntegration\QuestionsList.ascx"
                        
        } else { 
            
            #line default
            #line hidden
            
            #line 27 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write("<a class=\"");
            
            #line 28 "..\..\Views\LmsIntegration\QuestionsList.ascx"
             __output.Write(classNames); 
            
            #line default
            #line hidden
            
            #line 29 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write("\" href=\"#\">");
            
            #line 29 "..\..\Views\LmsIntegration\QuestionsList.ascx"
                                            __output.Write(ticketInfoTask.Number);
            
            #line default
            #line hidden
            
            #line 30 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write("</a>\n        ");
            
            #line 30 "..\..\Views\LmsIntegration\QuestionsList.ascx"
                        
        }
                    
        

    } 
            
            #line default
            #line hidden
            
            #line 37 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write("</div>\n\n");
            
            #line 9 "..\..\Views\LmsIntegration\QuestionsList.ascx"
     if (Model.NavigationAllowed) { 
            
            #line default
            #line hidden
            
            #line 43 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write("<script type=\"text/javascript\">\n    $(function () {\n        $.each($(\"." +
                    "questions .navigation-link\"), function (i, v) {\n            var currentQue" +
                    "stionLink = $(v),\n                taskId = currentQuestionLink.attr(\"dat" +
                    "a-ticket-info-task-id\");\n\n            currentQuestionLink.on(\'click\', fun" +
                    "ction () {\n                callJsonPService(\'LmsIntegration/ExamQuestion\'" +
                    ", {\n                    attemptId: \'");
            
            #line 51 "..\..\Views\LmsIntegration\QuestionsList.ascx"
                              __output.Write(Model.AttemptId);
            
            #line default
            #line hidden
            
            #line 52 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __output.Write("\',\n                    testResultId: taskId\n                }, " +
                    "setDynamicContent);\n\n                return false;\n            });" +
                    "\n        });\n    });\n</script>\n");
            
            #line 13 "..\..\Views\LmsIntegration\QuestionsList.ascx"
     } 
            
            #line default
            #line hidden
        }

        #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        private static QuestionsListUserControl __BuildControlTree(QuestionsListUserControl __ctrl) {
            #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__ctrl.__RenderTree));

            #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
            return __ctrl;
        }
        
        #line 2 "..\..\Views\LmsIntegration\QuestionsList.ascx"
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Exam.Views.LmsIntegration.QuestionsListUserControl.__stringResource, 0);
            global::Calvanex.Exam.Views.LmsIntegration.QuestionsListUserControl.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
