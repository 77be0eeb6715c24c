namespace Calvanex.Exam.Views.Home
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
    
    
    public partial class ExamScormCoursesTreeUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Exam.ViewModels.ScormHomeIndexViewModel>
    {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        public ExamScormCoursesTreeUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Home/ExamScormCoursesTree.ascx";
            if ((global::Calvanex.Exam.Views.Home.ExamScormCoursesTreeUserControl.@__initialized == false))
            {
                global::Calvanex.Exam.Views.Home.ExamScormCoursesTreeUserControl.@__initialized = true;
            }
        }
        
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return global::Calvanex.Exam.Views.Home.ExamScormCoursesTreeUserControl.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Exam.Views.Home.ExamScormCoursesTreeUserControl.@__autoHandlers = value;
            }
        }
        
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control @__parameterContainer)
        {
            @__output.Write("<script type=\"text/javascript\">\n    function hasPassedPreliminaryExam() {\n        v" +
                    "ar suspendData = scorm.get(\'cmi.suspend_data\');\n        if (suspendData === " +
                    "\'\') {\n            return false;\n        }\n\n        var preliminaryExamObjective = JSON" +
                    ".parse(suspendData).preliminaryExamObjective;\n        return preliminaryExamObjective" +
                    " && preliminaryExamObjective.successStatus === \'passed\';\n    }\n\n    function be" +
                    "ginExam(id, isPreliminary) {\n        //disable link\n        $(\".material-link\"" +
                    ").each(function (i, e) {\n            e.onclick = function (event) {\n              " +
                    "  event.preventDefault();\n            }\n        });\n\n        callJsonPService(" +
                    "\'LmsIntegration/IsRequiredActivationCode\', {\n            profileId: calvanexConte" +
                    "xt.profileId\n        }, function (result) {\n            if (result.isRequiredAc" +
                    "tivationCode && !isPreliminary) {\n                activationCodeOlimpdialog(\'#c" +
                    "heck-profile\', {id: id, isPreliminary: isPreliminary});\n            } else {\n " +
                    "               lmsIntegrationBeginExam(id, isPreliminary);\n            }\n    " +
                    "    });\n    }\n\n    function lmsIntegrationBeginExam(id, isPreliminary) {\n      " +
                    "  callJsonPService(\'LmsIntegration/BeginExam\', {\n            employeeId: calvanex" +
                    "Context.employeeId,\n            materialId: id,\n            isPreliminary: isPr" +
                    "eliminary,\n            isPreliminaryScormExamPassed: hasPassedPreliminaryExam()\n" +
                    "        }, setDynamicContent);\n    }\n\n    function activationCodeOlimpdialog(se" +
                    "lector, params) {\n        $(selector).olimpdialog({\n            autoOpen: true" +
                    ",\n            width: 540,\n            title: \'");
            @__output.Write(global::Calvanex.I18N.Calvanex.Exam.MaterialActivationDialogTitle);
            @__output.Write("\',\n            resizable: false,\n            modal: true,\n            buttons:" +
                    " {\n                \'");
            @__output.Write(global::Calvanex.I18N.Calvanex.Exam.CheckMaterialActivation);
            @__output.Write("\': function () {\n                    callJsonPService(\'LmsIntegration/Check" +
                    "ActivationCode\', { activationCode: $(\'#activation-code\').val() }, function (res" +
                    "ult) {\n                        if (result) {\n                            lmsIntegr" +
                    "ationBeginExam(params.id, params.isPreliminary);\n                        } else " +
                    "{\n                            alert(\'");
            @__output.Write(global::Calvanex.I18N.Calvanex.Exam.WrongMaterialCode);
            @__output.Write("\');\n                        }\n                    });\n                },\n    " +
                    "            \'");
            @__output.Write(global::Calvanex.I18N.PlatformShared.Cancel);
            @__output.Write("\': function() { $(this).olimpdialog(\'close\'); }\n            }\n        });\n " +
                    "   }\n\n    function quitExam() {\n        callJsonPService(\'LmsIntegration/GetQuit" +
                    "Exam\', {}, setDynamicContent);\n    }\n</script>\n\n<div id=\"status\">\n    <a class" +
                    "=\"status-link\" onclick=\"javascript: quitExam(); return false;\"  href=\"#\">\n      " +
                    "  <table>\n            <tr>\n                <td><div class=\"icon icon-finish-flag" +
                    "\"></div></td>\n                <td class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Exam.FinishExam);
            @__output.Write("</td>\n            </tr>\n        </table>\n    </a>\n</div>\n\n<div id=\"head" +
                    "\">\n    <a class=\"logo\">\n        <img src=\"");
            @__output.Write(global::Calvanex.Core.Extensibility.StaticHelper.VersionSuffixedContent(this.@Url, "~/Content/Images/logo.gif", this.@Model.CalvanexPath));
            @__output.Write("\" alt=\"\">\n    </a>\n                                \n    <div class=\"top-right" +
                    "-text\">\t\n        <table cellpadding=\"0\" cellspacing=\"0\">\t\n            <tr>\n " +
                    "               <td>");
            @__output.Write(global::System.Web.HttpUtility.HtmlEncode(this.@Model.EmployeeFullName));
            @__output.Write("</td>\n            </tr>\n        </table>\n    </div>\n</div>\n\n<div id=\"mai" +
                    "n\">\n    <h1>");
            @__output.Write(global::Calvanex.I18N.Calvanex.Exam.SelectCourse);
            @__output.Write("</h1>\n    \n    ");
            global::System.Web.Mvc.HtmlHelper<global::Calvanex.Exam.ViewModels.ScormHomeIndexViewModel> html = this.@Html;
            global::Calvanex.UI.LearningCenter.Helpers.CatalogueOptions catalogueOptions = new global::Calvanex.UI.LearningCenter.Helpers.CatalogueOptions();
            catalogueOptions.@TreeData = this.@Model.TreeData;
            catalogueOptions.@TemplateEngine = global::Calvanex.UI.Helpers.TemplateEngines.JsRender;
            catalogueOptions.@PassedMaterials = this.@Model.PassedMaterials;
            catalogueOptions.@PassedComparisonField = "guid";
            catalogueOptions.@InitialExpanded = true;
            catalogueOptions.@ShowCheckBoxes = false;
            catalogueOptions.@EmptyMessage = global::Calvanex.I18N.Calvanex.Exam.NoCoursesInProfile;
            catalogueOptions.@MaterialLink = "javascript:beginExam({id},{isPreliminary})";
            global::Calvanex.UI.LearningCenter.Helpers.CatalogueHelpers.Catalogue(html, catalogueOptions);
            @__output.Write("</div>\n<div id=\"check-profile\">\n    ");
            if ((string.IsNullOrWhiteSpace(this.@Model.ProfileActivationMessage) == false))
            {
                @__output.Write("<div id=\"check-profile-message\">");
                @__output.Write(this.@Model.ProfileActivationMessage);
                @__output.Write("</div>\n    ");
            }
            @__output.Write("<table class=\"form-table\">\n        <tr class=\"first last\">\n            <th> ");
            @__output.Write(global::Calvanex.I18N.Calvanex.Exam.MaterialActivationCode);
            @__output.Write("</th>\n            <td>\n                <input type=\"password\" id=\"activation-code" +
                    "\" />\n            </td>\n        </tr>\n    </table>\n</div>\n\n<div id=\"foot\"></div" +
                    ">");
        }
        
        void @__BuildControlTree(global::Calvanex.Exam.Views.Home.ExamScormCoursesTreeUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__RenderTree);
        }
        
        protected override void @FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Exam.Views.Home.ExamScormCoursesTreeUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
