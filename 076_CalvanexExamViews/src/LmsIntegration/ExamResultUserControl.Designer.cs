namespace Calvanex.Exam.Views.LmsIntegration {
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    using System;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\ExamResult.ascx"
    using Calvanex.UI.Helpers;
    
    #line default
    #line hidden
    
    
    #line 5 "..\..\Views\LmsIntegration\ExamResult.ascx"
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Reflection.ObfuscationAttribute(Exclude=true)]
    public partial class ExamResultUserControl : Calvanex.Web.Controllers.Learning.IntegratableUserControl<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationViewModel<Calvanex.Exam.ViewModels.LmsIntegration.ScormTestResultsViewModel>> {
        #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
        private static bool __initialized;
        
        #line hidden
        
        #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
        private static object __stringResource;
        
        #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
        private static int __autoHandlers;
        
        #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
        public ExamResultUserControl() {
            #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
            this.AppRelativeVirtualPath = "~/Views/LmsIntegration/ExamResult.ascx";
            if ((global::Calvanex.Exam.Views.LmsIntegration.ExamResultUserControl.__initialized == false)) {
                global::Calvanex.Exam.Views.LmsIntegration.ExamResultUserControl.__initialized = true;
            }
        }
        
        #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Exam.Views.LmsIntegration.ExamResultUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Exam.Views.LmsIntegration.ExamResultUserControl.__autoHandlers = value;
            }
        }
        
        #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            #line 373 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("<script type=\"text/javascript\">\n    function setLessonStatusToCms(passe" +
                    "d, scormVersion) {\n        switch (scormVersion) {\n            case \"1.2" +
                    "\":\n                if (passed) {\n                    scorm.set(\'cmi.cor" +
                    "e.lesson_status\', \'completed\');\n                } else if(scorm.get(\'cmi." +
                    "core.lesson_status\') !== \'failed\'){\n                    scorm.set(\'cmi.c" +
                    "ore.lesson_status\', \'failed\');\n                }\n                break" +
                    ";\n            case \"2004\":\n                if (passed) {\n                 " +
                    "   scorm.set(\'cmi.completion_status\', \'completed\');\n                    s" +
                    "corm.set(\'cmi.success_status\', \'passed\');\n                } else if(scorm.get" +
                    "(\'cmi.success_status\') !== \'failed\'){\n                    scorm.set(\'cmi.s" +
                    "uccess_status\', \'failed\');\n                }\n                break;\n     " +
                    "   }\n    }\n\n    function syncObjectives() {\n        var suspendData = sco" +
                    "rm.get(\'cmi.suspend_data\');\n        if (suspendData === \'\') {\n            r" +
                    "eturn;\n        }\n\n        var objectives = JSON.parse(suspendData);\n\n        " +
                    "if (objectives.preliminaryExamObjective) {\n            sync(objectives.pre" +
                    "liminaryExamObjective);\n        }\n\n        if (objectives.examObjective) {\n" +
                    "            sync(objectives.examObjective);\n        }\n    }\n\n    function" +
                    " sync(objective) {\n        scorm.set(\'cmi.objectives.\' + objective.number + " +
                    "\'.id\', objective.id);\n        scorm.set(\'cmi.objectives.\' + objective.numbe" +
                    "r + \'.description\', objective.discription);\n        scorm.set(\'cmi.objective" +
                    "s.\' + objective.number + \'.score.raw\', objective.raw);\n        scorm.set(\'c" +
                    "mi.score.raw\', objective.raw);\n        updateStatuses(objective);\n    }\n\n   " +
                    " function updateStatuses(objective) {\n        if (scorm.version === \'2004\') " +
                    "{\n            scorm.set(\'cmi.objectives.\' + objective.number + \'.success_st" +
                    "atus\', objective.successStatus);\n            scorm.set(\'cmi.objectives.\' + o" +
                    "bjective.number + \'.completion_status\', objective.completionStatus);\n       " +
                    " } else if (scorm.version === \'1.2\') {\n            if (objective.successStat" +
                    "us === \'unknown\') {\n                objective.successStatus = \'incomplete\'" +
                    ";\n            }\n\n            scorm.set(\'cmi.objectives.\' + objective.number" +
                    " + \'.status\', objective.successStatus);\n        }\n    }\n\n    function setSucc" +
                    "essAndCompletionStatuses(objective) {\n        sync(objective);\n\n        var " +
                    "suspendData = scorm.get(\'cmi.suspend_data\');\n        suspendData = suspendD" +
                    "ata !== \'\' ? JSON.parse(suspendData) : {};\n\n        if (objective.id === \'prel" +
                    "iminary-exam-objective\') {\n            suspendData.preliminaryExamObjective = " +
                    "objective;\n        } else if (objective.id === \'exam-objective\') {\n            " +
                    "suspendData.examObjective = objective;\n        }\n\n        scorm.set(\'cmi.susp" +
                    "end_data\', JSON.stringify(suspendData));\n    }\n\n    function setSuccessAndCom" +
                    "pletionStatusesForPreliminaryExamObjective(successStatus, completionStatus, " +
                    "raw) {\n        var preliminaryExamLmsObjectiveIndex = 0;\n\n        setSuccessAn" +
                    "dCompletionStatuses({\n            number: preliminaryExamLmsObjectiveIndex, " +
                    "\n            id: \'preliminary-exam-objective\',\n            raw: raw,\n        " +
                    "    discription: \'");
            
            #line 374 "..\..\Views\LmsIntegration\ExamResult.ascx"
             __output.Write(Calvanex.I18N.Calvanex.Exam.PreliminaryExamLmsObjectiveDescription);
            
            #line default
            #line hidden
            
            #line 374 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                                                                        
            #line default
            #line hidden
            
            #line 115 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\',\n            successStatus: successStatus,\n            completionStatu" +
                    "s: completionStatus\n        });\n    }\n\n    function setSuccessAndCompletionStat" +
                    "usesForExamObjective(successStatus, completionStatus, raw, isPreliminaryExamR" +
                    "equired) {\n        var examLmsObjectiveIndex = isPreliminaryExamRequired ? 1 :" +
                    " 0;\n\n        setSuccessAndCompletionStatuses({\n            number: examLmsObj" +
                    "ectiveIndex, \n            id: \'exam-objective\',\n            raw: raw,\n        " +
                    "    discription: \'");
            
            #line 382 "..\..\Views\LmsIntegration\ExamResult.ascx"
             __output.Write(Calvanex.I18N.Calvanex.Exam.ExamLmsObjectiveDescription);
            
            #line default
            #line hidden
            
            #line 382 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                                                            
            #line default
            #line hidden
            
            #line 129 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\',\n            successStatus: successStatus,\n            completionStatu" +
                    "s: completionStatus\n        });\n    }\n\n    function hasPassedPreliminaryExam()" +
                    " {\n        var suspendData = scorm.get(\'cmi.suspend_data\');\n        if (suspen" +
                    "dData === \'\') {\n            return false;\n        }\n\n        var preliminaryEx" +
                    "amObjective = JSON.parse(suspendData).preliminaryExamObjective;\n        retur" +
                    "n preliminaryExamObjective && preliminaryExamObjective.successStatus === \'pas" +
                    "sed\';\n    }\n\n    ");
            
            #line 142 "..\..\Views\LmsIntegration\ExamResult.ascx"
     if (Model.RealModel.IsFinishedProfile || Model.RealModel.IsPreliminaryExamFailed) { 
            
            #line default
            #line hidden
            
            #line 380 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\n    function setPrintResultsLinks(url) {\n        callJsonPService(\'Lms" +
                    "Integration/GetProtocolLinks\', {\n            employeeId: calvanexContext.employe" +
                    "eId,\n            url: url\n        });\n    }\n\n    function getPrintUrl() {\n   " +
                    "     var calvanexLinkLastElementIndex = calvanexContext.calvanexLink.length-1,\n        " +
                    "    calvanexLink = calvanexContext.calvanexLink.lastIndexOf(\"/\") == calvanexLinkLastEleme" +
                    "ntIndex\n                ? calvanexContext.calvanexLink.substring(0, calvanexLinkLastEl" +
                    "ementIndex)\n                : calvanexContext.calvanexLink,\n            printLink " +
                    "= calvanexLink + \"");
            
            #line 136 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                    __output.Write(Url.Action("Print", "Archive" , new { Area = "Admin" }));
            
            #line default
            #line hidden
            
            #line 136 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                                                                               
            #line default
            #line hidden
            
            #line 409 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\";\n\n        return printLink;\n    }\n\n    function setLinks(linksString) {\n" +
                    "        var suspendData = scorm.get(\'cmi.suspend_data\');\n        suspendDat" +
                    "a = suspendData && suspendData !== \'null\' && suspendData !== \'undefined\' ? JS" +
                    "ON.parse(suspendData) : {};\n\n        suspendData.protocolLinks = linksString.s" +
                    "plit(\";\");\n\n        scorm.set(\'cmi.suspend_data\', JSON.stringify(suspendData))" +
                    ";\n    }\n");
            
            #line 151 "..\..\Views\LmsIntegration\ExamResult.ascx"
     } 
            
            #line default
            #line hidden
            
            #line 417 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\n\n    $(function () {\n        var doneProfileIds = ");
            
            #line 152 "..\..\Views\LmsIntegration\ExamResult.ascx"
                       __output.Write(Model.RealModel.DoneProfileIds); 
            
            #line default
            #line hidden
            
            #line 419 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write(",\n            failedProfileIds = ");
            
            #line 153 "..\..\Views\LmsIntegration\ExamResult.ascx"
                           __output.Write(Model.RealModel.FailedProfileIds); 
            
            #line default
            #line hidden
            
            #line 420 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write(",\n            profileId = calvanexContext.profileId,\n            isPreli" +
                    "minaryExam = \'");
            
            #line 155 "..\..\Views\LmsIntegration\ExamResult.ascx"
                     __output.Write(Model.RealModel.IsPreliminaryExam); 
            
            #line default
            #line hidden
            
            #line 421 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\' === \'True\',\n            isPreliminaryExamPassed = \'");
            
            #line 156 "..\..\Views\LmsIntegration\ExamResult.ascx"
                           __output.Write(Model.RealModel.IsPreliminaryExamPassed); 
            
            #line default
            #line hidden
            
            #line 422 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\' === \'True\',\n            isPreliminaryExamFailed = \'");
            
            #line 157 "..\..\Views\LmsIntegration\ExamResult.ascx"
                           __output.Write(Model.RealModel.IsPreliminaryExamFailed); 
            
            #line default
            #line hidden
            
            #line 423 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\' === \'True\',\n            isPreliminaryExamRequired = \'");
            
            #line 158 "..\..\Views\LmsIntegration\ExamResult.ascx"
                           __output.Write(Model.RealModel.IsPreliminaryExamRequired); 
            
            #line default
            #line hidden
            
            #line 424 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\' === \'True\',\n            percent = \'");
            
            #line 159 "..\..\Views\LmsIntegration\ExamResult.ascx"
                  __output.Write(Model.RealModel.Percent); 
            
            #line default
            #line hidden
            
            #line 425 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\';\n\n        syncObjectives();\n\n        if (isPreliminaryExam) {\n            " +
                    "if (isPreliminaryExamPassed) {\n                setSuccessAndCompletionStatus" +
                    "esForPreliminaryExamObjective(\'passed\', \'completed\', percent);\n              " +
                    "  setSuccessAndCompletionStatusesForExamObjective(\'unknown\', \'incomplete\', \'0" +
                    "\', isPreliminaryExamRequired);\n            } else if (isPreliminaryExamFailed) " +
                    "{\n                setSuccessAndCompletionStatusesForPreliminaryExamObjective(" +
                    "\'failed\', \'completed\', percent);\n            } else {\n                setSuccess" +
                    "AndCompletionStatusesForPreliminaryExamObjective(\'unknown\', \'incomplete\', perc" +
                    "ent);\n            }\n        }\n\n        var isProfilePresent = doneProfileIds.indexO" +
                    "f(profileId) >= 0;\n\n        if (!isPreliminaryExam && !isProfilePresent) {\n   " +
                    "         scorm.set(\'cmi.core.score.raw\', percent);\n            setSuccessAndCom" +
                    "pletionStatusesForExamObjective(\'unknown\', \'incomplete\', percent, isPreliminar" +
                    "yExamRequired);\n        }\n\n        if (isProfilePresent) {\n            scorm.set(" +
                    "\'cmi.core.score.raw\', percent);\n            setLessonStatusToCms(true, scorm.v" +
                    "ersion);\n            setSuccessAndCompletionStatusesForExamObjective(\'passed\', \'c" +
                    "ompleted\', percent, isPreliminaryExamRequired);\n        } else if (failedProfile" +
                    "Ids.indexOf(profileId) >= 0) {\n            scorm.set(\'cmi.core.score.raw\', percent" +
                    ");\n            setLessonStatusToCms(false, scorm.version);\n            setSuccess" +
                    "AndCompletionStatusesForExamObjective(\'failed\', \'completed\', percent, isPreliminar" +
                    "yExamRequired);\n        }\n\n        var nextButton = $(\'#next\');\n        \n        nex" +
                    "tButton.olimpbutton().on(\'click\', function () {\n            nextButton.attr(\'d" +
                    "isabled\', \'disabled\');\n\n            ");
            
            #line 220 "..\..\Views\LmsIntegration\ExamResult.ascx"
             if (Model.RealModel.IsFinishedProfile || Model.RealModel.IsPreliminaryExamFailed) { 
            
            #line default
            #line hidden
            
            #line 469 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\n                callJsonPService(\'LmsIntegration/GetQuitExam\', {}, set" +
                    "DynamicContent);\n            ");
            
            #line 222 "..\..\Views\LmsIntegration\ExamResult.ascx"
             } else { 
            
            #line default
            #line hidden
            
            #line 474 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\n                var params = getCalvanexContext();\n                params.Is" +
                    "PreliminaryScormExamPassed = hasPassedPreliminaryExam();\n\n                call" +
                    "JsonPService(\'/Exam/Home/BeginScormIntegration\', params, setDynamicContent);\n  " +
                    "          ");
            
            #line 224 "..\..\Views\LmsIntegration\ExamResult.ascx"
             } 
            
            #line default
            #line hidden
            
            #line 481 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\n\n            return false;\n        });\n\n        window.onbeforeunload =" +
                    " function(ev) {\n            callJsonPService(\'LmsIntegration/GetQuitExam\', {" +
                    "}, function() {}, true);\n            \n            var status = \"\",\n            s" +
                    "tatusParam = \"\";\n            switch (scorm.version) {\n                case \"1.2" +
                    "\":\n                    statusParam = \'cmi.core.lesson_status\';\n               " +
                    "     status = scorm.get(statusParam);\n                    break;\n              " +
                    "  case \"2004\":\n                    statusParam = \'cmi.completion_status\';\n     " +
                    "               status = scorm.get(\'cmi.success_status\');\n                   " +
                    " break;\n            }\n\n            if (status !== \'completed\' && status !== \'pa" +
                    "ssed\' && status !== \'failed\') {\n                scorm.set(statusParam, \'incomple" +
                    "te\');\n            }\n            scorm.quit();\n            return null;\n        }\n\n" +
                    "        var calvanexLinkLastElementIndex = calvanexContext.calvanexLink.length-1,\n      " +
                    "      calvanexLink = calvanexContext.calvanexLink.lastIndexOf(\"/\") == calvanexLinkLastEleme" +
                    "ntIndex\n                ? calvanexContext.calvanexLink.substring(0, calvanexLinkLastEl" +
                    "ementIndex)\n                : calvanexContext.calvanexLink,\n            printLink " +
                    "= calvanexLink + \"");
            
            #line 246 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                    __output.Write(Url.Action("Print", "Archive" , new { Area = "Admin", id = Model.RealModel.AttemptId }));
            
            #line default
            #line hidden
            
            #line 246 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                                                                                                                            
            #line default
            #line hidden
            
            #line 555 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\";\n        $(\'#print-link\').attr(\'href\', printLink);\n\n        ");
            
            #line 248 "..\..\Views\LmsIntegration\ExamResult.ascx"
         if (Model.RealModel.IsFinishedProfile || Model.RealModel.IsPreliminaryExamFailed) { 
            
            #line default
            #line hidden
            
            #line 558 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\n        setPrintResultsLinks(getPrintUrl());\n        scorm.save();\n     " +
                    "   ");
            
            #line 250 "..\..\Views\LmsIntegration\ExamResult.ascx"
         } 
            
            #line default
            #line hidden
            
            #line 563 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\n    });\n</script>\n\n<div id=\"status\"></div>\n    \n<div id=\"head\">\n    <" +
                    "a class=\"logo\">\n        <img src=\"");
            
            #line 255 "..\..\Views\LmsIntegration\ExamResult.ascx"
                   __output.Write(Calvanex.Core.Extensibility.StaticHelper.VersionSuffixedContent(Url, "~/Content/Images/logo.gif", Model.CalvanexPath));
            
            #line default
            #line hidden
            
            #line 255 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                                                                                              
            #line default
            #line hidden
            
            #line 571 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("\" alt=\"\">\n    </a>\n    <div class=\"top-right-text\">\n        <table cellpa" +
                    "dding=\"0\" cellspacing=\"0\">\t\n            <tr>\n                <td>");
            
            #line 258 "..\..\Views\LmsIntegration\ExamResult.ascx"
               __output.Write(HttpUtility.HtmlEncode(Model.RealModel.EmployeeFullName));
            
            #line default
            #line hidden
            
            #line 578 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</td>\n            </tr>\n        </table>\n    </div>\t\n</div>\n\n<div id=\"ma" +
                    "in\">\n    ");
            
            #line 585 "..\..\Views\LmsIntegration\ExamResult.ascx"
               System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(Html, "AttemptPassedTemplate_doT");
            
            #line default
            #line hidden
            
            #line 592 "..\..\Views\LmsIntegration\ExamResult.ascx"
               System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(Html, "AnswerResultTemplate_doT");
            
            #line default
            #line hidden
            
            #line 592 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                        
            #line default
            #line hidden
            
            #line 601 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("<div id=\"protocol-info\">\n        <div class=\"print-block\" style=\"height" +
                    ": 19px; margin-bottom: 6px;\">\n            <a id=\"print-link\" href=\"#\" targe" +
                    "t=\"_blank\" class=\"right\">\n                <span class=\"print-link\">");
            
            #line 268 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                                        __output.Write(Calvanex.I18N.PlatformShared.PrintLink);
            
            #line default
            #line hidden
            
            #line 603 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</span>\n                <div class=\"icon icon-print\"></div>\n            " +
                    "</a>\n        </div>\n        <div class=\"block\" style=\"clear: both;\" >\n       " +
                    "     <table class=\"form-table\">\n                <tr class=\"first\">\n            " +
                    "        <th>");
            
            #line 273 "..\..\Views\LmsIntegration\ExamResult.ascx"
                   __output.Write(Calvanex.I18N.Calvanex.Archive.Course);
            
            #line default
            #line hidden
            
            #line 610 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</th>\n                    <td>");
            
            #line 274 "..\..\Views\LmsIntegration\ExamResult.ascx"
                   __output.Write(HttpUtility.HtmlEncode(Model.RealModel.MaterialFullName));
            
            #line default
            #line hidden
            
            #line 612 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</td>\n                </tr>\n                <tr>\n                    <th>" +
                    "");
            
            #line 277 "..\..\Views\LmsIntegration\ExamResult.ascx"
                   __output.Write(Calvanex.I18N.Domain.Attempt.Ticket);
            
            #line default
            #line hidden
            
            #line 617 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</th>\n                    <td>");
            
            #line 278 "..\..\Views\LmsIntegration\ExamResult.ascx"
                   __output.Write(Model.RealModel.TicketNumber);
            
            #line default
            #line hidden
            
            #line 619 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</td>\n                </tr>\n                <tr>\n                    <th>" +
                    "");
            
            #line 281 "..\..\Views\LmsIntegration\ExamResult.ascx"
                   __output.Write(Calvanex.I18N.Calvanex.Archive.StartTime);
            
            #line default
            #line hidden
            
            #line 624 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</th>\n                    <td>");
            
            #line 282 "..\..\Views\LmsIntegration\ExamResult.ascx"
                   __output.Write(Model.RealModel.StartTime);
            
            #line default
            #line hidden
            
            #line 626 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</td>\n                </tr>\n                ");
            
            #line 283 "..\..\Views\LmsIntegration\ExamResult.ascx"
                 if (Model.RealModel.MaxErrorsCount.Length > 0) {
            
            #line default
            #line hidden
            
            #line 627 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("<tr>\n                        <th>");
            
            #line 285 "..\..\Views\LmsIntegration\ExamResult.ascx"
                       __output.Write(Calvanex.I18N.Domain.Attempt.MaxErrors);
            
            #line default
            #line hidden
            
            #line 629 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</th>\n                        <td>");
            
            #line 286 "..\..\Views\LmsIntegration\ExamResult.ascx"
                       __output.Write(Model.RealModel.MaxErrorsCount);
            
            #line default
            #line hidden
            
            #line 631 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</td>\n                    </tr>\n                ");
            
            #line 288 "..\..\Views\LmsIntegration\ExamResult.ascx"
                 }
            
            #line default
            #line hidden
            
            #line 634 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("<tr>\n                    <th>");
            
            #line 289 "..\..\Views\LmsIntegration\ExamResult.ascx"
                   __output.Write(Calvanex.I18N.Calvanex.Exam.TotalErrors);
            
            #line default
            #line hidden
            
            #line 636 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</th>\n                    <td>");
            
            #line 290 "..\..\Views\LmsIntegration\ExamResult.ascx"
                   __output.Write(Model.RealModel.ErrorsCount);
            
            #line default
            #line hidden
            
            #line 638 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</td>\n                </tr>\n        \n                ");
            
            #line 293 "..\..\Views\LmsIntegration\ExamResult.ascx"
                 if (!String.IsNullOrWhiteSpace(Model.RealModel.Company)) {
            
            #line default
            #line hidden
            
            #line 642 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("<tr>\n                        <th>");
            
            #line 295 "..\..\Views\LmsIntegration\ExamResult.ascx"
                       __output.Write(Calvanex.I18N.Calvanex.Archive.Company);
            
            #line default
            #line hidden
            
            #line 644 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</th>\n                        <td>");
            
            #line 296 "..\..\Views\LmsIntegration\ExamResult.ascx"
                       __output.Write(HttpUtility.HtmlEncode(Model.RealModel.Company));
            
            #line default
            #line hidden
            
            #line 646 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</td>\n                    </tr>\n                ");
            
            #line 298 "..\..\Views\LmsIntegration\ExamResult.ascx"
                 }
            
            #line default
            #line hidden
            
            #line 300 "..\..\Views\LmsIntegration\ExamResult.ascx"
                 if (!String.IsNullOrWhiteSpace(Model.RealModel.Job)) {
            
            #line default
            #line hidden
            
            #line 652 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("<tr>\t\n                        <th>");
            
            #line 302 "..\..\Views\LmsIntegration\ExamResult.ascx"
                       __output.Write(Calvanex.I18N.Domain.Attempt.Job);
            
            #line default
            #line hidden
            
            #line 654 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</th>\n                        <td>");
            
            #line 303 "..\..\Views\LmsIntegration\ExamResult.ascx"
                       __output.Write(HttpUtility.HtmlEncode(Model.RealModel.Job));
            
            #line default
            #line hidden
            
            #line 656 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</td>\n                    </tr>\n                ");
            
            #line 305 "..\..\Views\LmsIntegration\ExamResult.ascx"
                 }
            
            #line default
            #line hidden
            
            #line 659 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("<tr class=\"last\">\n                    <th>");
            
            #line 307 "..\..\Views\LmsIntegration\ExamResult.ascx"
                   __output.Write(Calvanex.I18N.Calvanex.Archive.Result);
            
            #line default
            #line hidden
            
            #line 661 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</th>\n                \n                    <td>\n                        ");
            
            #line 313 "..\..\Views\LmsIntegration\ExamResult.ascx"
                     if (Model.RealModel.Finished) { 
            
            #line default
            #line hidden
            
            #line 314 "..\..\Views\LmsIntegration\ExamResult.ascx"
                         if (Model.RealModel.Passed) { 
            
            #line default
            #line hidden
            
            #line 667 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("<span class=\"passed\">\t");
            
            #line 315 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                              __output.Write(Calvanex.I18N.Domain.Attempt.Passed);
            
            #line default
            #line hidden
            
            #line 667 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                                                     __output.Write(" </span>\n                            ");
            
            #line 316 "..\..\Views\LmsIntegration\ExamResult.ascx"
                         } else { 
            
            #line default
            #line hidden
            
            #line 673 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("<span class=\"failed\">\t");
            
            #line 317 "..\..\Views\LmsIntegration\ExamResult.ascx"
                                              __output.Write(Calvanex.I18N.Domain.Attempt.Failed);
            
            #line default
            #line hidden
            
            #line 674 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write(" </span>\n                            ");
            
            #line 318 "..\..\Views\LmsIntegration\ExamResult.ascx"
                         } 
            
            #line default
            #line hidden
            
            #line 319 "..\..\Views\LmsIntegration\ExamResult.ascx"
                     } 
            
            #line default
            #line hidden
            
            #line 682 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</td>\n                </tr>\n            </table>\n        </div>\n    </div" +
                    ">\n    \n    <h1>");
            
            #line 325 "..\..\Views\LmsIntegration\ExamResult.ascx"
                   __output.Write(Calvanex.I18N.Calvanex.Exam.Answers);
            
            #line default
            #line hidden
            
            #line 687 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</h1>\n    <div class=\"block\">\n        ");
            
            #line 694 "..\..\Views\LmsIntegration\ExamResult.ascx"
               Html.Table(new TableOptions
         {
             TableData = Model.RealModel.TableData, 
             BodyTemplateEngine = TemplateEngines.DoT, 
             Sorting = false,
             Paging=false,
             Columns = new[]
             {
                 new ColumnOptions("Number", Calvanex.I18N.Domain.Attempt.Number),
                 new ColumnOptions("Question", Calvanex.I18N.Domain.Attempt.Question),
                 new ColumnOptions("Answer", Calvanex.I18N.Domain.Attempt.Answer),
                 new ColumnOptions("Correct", Calvanex.I18N.Domain.Attempt.AnswerCorrect)
                {
                   TemplateId = "answer-result"
                }
             }
         }, htmlAttributes: new {id = "test-results"});
            
            #line default
            #line hidden
            
            #line 346 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</div>\n    <button id=\"next\">");
            
            #line 363 "..\..\Views\LmsIntegration\ExamResult.ascx"
                  __output.Write(Calvanex.I18N.Calvanex.Exam.ProceedButton);
            
            #line default
            #line hidden
            
            #line 704 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __output.Write("</button>\n</div>\n\n<div id=\"foot\"></div>");
        }

        #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
        private static ExamResultUserControl __BuildControlTree(ExamResultUserControl __ctrl) {
            #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__ctrl.__RenderTree));

            #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
            return __ctrl;
        }
        
        #line 345 "..\..\Views\LmsIntegration\ExamResult.ascx"
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Exam.Views.LmsIntegration.ExamResultUserControl.__stringResource, 0);
            Calvanex.Exam.Views.LmsIntegration.ExamResultUserControl.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
