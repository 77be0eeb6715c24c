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
    
    
    public partial class ExamQuestionUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationViewModel<Calvanex.Web.Controllers.ViewModels.TestViewModel>>
    {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        public ExamQuestionUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/LmsIntegration/ExamQuestion.ascx";
            if ((global::Calvanex.Exam.Views.LmsIntegration.ExamQuestionUserControl.@__initialized == false))
            {
                global::Calvanex.Exam.Views.LmsIntegration.ExamQuestionUserControl.@__initialized = true;
            }
        }
        
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return global::Calvanex.Exam.Views.LmsIntegration.ExamQuestionUserControl.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Exam.Views.LmsIntegration.ExamQuestionUserControl.@__autoHandlers = value;
            }
        }
        
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control @__parameterContainer)
        {
            @__output.Write("<script type=\"text/javascript\">\n    $(function () {\t\n\t    if(typeof clockI" +
                    "D !== \"undefined\")\n\t\t    clearTimeout(clockID);\n        \n        ");
            if (((this.@Model.RealModel.TimeLimit > 0) 
                        && (this.@Model.RealModel.TimeLimitType > 1)))
            {
                @__output.Write("\t\n\n            clockID = setTimeout(\"UpdateClock(");
                @__output.Write(this.@Model.RealModel.TimeLimit);
                @__output.Write(" - 1, false)\", 950);\n            $(\'#Next\').olimpbutton().on(\'click\', func" +
                        "tion () {\n\t\t        if ($(\"input:checkbox:checked\").length === 0 && $(\"inp" +
                        "ut:radio:checked\").length === 0 && $(\"#TimeLimit\").val() > 0){\n\t\t\t        al" +
                        "ert(\"");
                @__output.Write(global::Calvanex.I18N.Calvanex.Exam.AnswerShouldBeChoosen);
                @__output.Write("\");\n                    return false;\n\t\t        }\n\n\t\t        clear" +
                        "Timeout(clockID);\n\t\t    });\n\t\t\n        ");
            }
            else
            {
                @__output.Write("\n\n            clockID = setTimeout(\"UpdateClock(");
                @__output.Write(this.@Model.RealModel.TimeLimit);
                @__output.Write(" + 1, true)\", 950);\n\n            $(\'#Next\').olimpbutton().on(\'click\', func" +
                        "tion () {\n\t\t\t    if ($(\"input:checkbox:checked\").length == 0 && $(\"input:ra" +
                        "dio:checked\").length == 0){\n\t\t\t\t    alert(\"");
                @__output.Write(global::Calvanex.I18N.Calvanex.Exam.AnswerShouldBeChoosen);
                @__output.Write("\");\n\t\t\t\t\treturn false;\n                }\n\n                clearTime" +
                        "out(clockID);\n            });\n        ");
            }
            @__output.Write("\n\n        $(\'#Stop\').olimpbutton().on(\'click\', function () {\n            cle" +
                    "arTimeout(clockID);\n\n            callJsonPService(\'LmsIntegration/ExamResult\', " +
                    "{\n                attemptId: \'");
            @__output.Write(this.@Model.RealModel.AttemptId);
            @__output.Write("\',\n                profileId: getCalvanexContext().ProfileId\n            }, se" +
                    "tDynamicContent);\n\n\t\t\treturn false;\n        });\n\n        var answerForm = $(\'#an" +
                    "swer-form\');\n        answerForm.submit(function () {\n            callJsonPServic" +
                    "e(answerForm.attr(\'action\'), answerForm.serialize(), setDynamicContent);\n       " +
                    "     return false;\n        });\n\n        $(\'form\').submit(function () {\n          " +
                    "  $(this).find(\'#Next\').attr(\'disabled\', \'disabled\');\n        });\n    });\t\t\n</" +
                    "script>\t\n\n<div id=\"status\">\n    <div id=\"timer\">");
            @__output.Write(this.@Model.RealModel.TimeLimitString);
            @__output.Write("</div>\n\t<div id=\"timer-caption\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Exam.TimeOfAnswer);
            @__output.Write("</div>  \t\n</div>\n\n<div id=\"head\">\n    <a class=\"logo\">\n        <img src=\"");
            @__output.Write(global::Calvanex.Core.Extensibility.StaticHelper.VersionSuffixedContent(this.@Url, "~/Content/Images/logo.gif", this.@Model.CalvanexPath));
            @__output.Write("\" alt=\"\">\n    </a>\n\t\t\t\t\t\t\t\t\t\n\t<div class=\"navigation\">\n\t\t<div cla" +
                    "ss=\"tabs\">\n\t\t\t<div class=\"wrap\">\n\t\t\t\t<a href=\"#\" class=\"active\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Exam.Ticket);
            @__output.Write(" ");
            @__output.Write(this.@Model.RealModel.TicketNumber);
            @__output.Write("</a>\n\t\t\t</div>\n\t\t</div>\n\t\t<div class=\"body\">\n\t\t\t<div id=\"question-nav" +
                    "\">\t\n\t\t        ");
            global::System.Web.Mvc.Html.ChildActionExtensions.@RenderAction(this.@Html, "QuestionsList", "LmsIntegration", new {attemptId = this.@Model.RealModel.AttemptId, navigationAllowed = this.@Model.RealModel.NavigationAllowed, currentQuestionId = (this.@Model.RealModel.Question == null ? global::System.Guid.Empty : this.@Model.RealModel.Question.@UniqueId)});
            @__output.Write("</div>\n\t\t</div>\n\t</div>\t\n</div>\n\n<div id=\"main\">\t\n    ");
            using (global::System.Web.Mvc.Html.FormExtensions.@BeginForm(this.@Html, "ExamAnswer", "LmsIntegration", global::System.Web.Mvc.FormMethod.Get, new { @id="answer-form", @autocomplete="off" })) {
                @__output.Write(global::Calvanex.Exam.Helpers.TestHelper.@QuestionForm(this.@Html));
                @__output.Write("\n    ");
            }
            @__output.Write("</div>\n\n<div id=\"foot\"></div>");
        }
        
        void @__BuildControlTree(global::Calvanex.Exam.Views.LmsIntegration.ExamQuestionUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__RenderTree);
        }
        
        protected override void @FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Exam.Views.LmsIntegration.ExamQuestionUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
