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
    
    
    public partial class IndexPage : global::Calvanex.Web.Controllers.Learning.IntegratableViewPage<global::Calvanex.Exam.ViewModels.HomeIndexViewModel>, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler
    {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        public IndexPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Home/Index.aspx";
            if ((global::Calvanex.Exam.Views.Home.IndexPage.@__initialized == false))
            {
                string[] dependencies;
                dependencies = new string [] {
                        "/Views/Shared/SimpleLayoutExam.master",
                        "~/Views/Home/Index.aspx"};
                global::Calvanex.Exam.Views.Home.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Exam.Views.Home.IndexPage.@__initialized = true;
            }
        }
        
        void @__Render__bctrl_3(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control @__parameterContainer)
        {
            @__output.Write("\n    ");
            this.@Page.@Title = global::Calvanex.I18N.Calvanex.Exam.ExamTitle;
        }
        
        void @__BuildControl__bctrl_3(global::System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_3);
        }
        
        void @__Render_Content1(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control @__parameterContainer)
        {
            @__output.Write("\n    ");
            if ((this.@IntegrationContext.IntegrationState == global::Calvanex.Domain.Exam.NHibernate.Auth.IntegrationAuthorizationContextState.AttemptCompleted))
            {
                global::System.Web.Mvc.Html.FormExtensions.@BeginForm(this.@Html, "ReturnToRefereingSystem", "Home", new { area = "Exam" }, global::System.Web.Mvc.FormMethod.Post, new { @id = "logout-form", @autocomplete = "off" }).Dispose();
            }
            else
            {
                global::System.Web.Mvc.Html.FormExtensions.@BeginForm(this.@Html, "Logout", "Home", new { area = "Exam" }, global::System.Web.Mvc.FormMethod.Post, new { @id = "logout-form", @autocomplete = "off" }).Dispose();
            }
            global::Calvanex.UI.Helpers.PlatformExtensions.@RenderExtensions(this.@Platform, "/calvanex/calvanex-tracking/js");
            if (this.@Model.@AllowHeatmaps)
            {
                global::Calvanex.UI.Helpers.PlatformExtensions.@RenderExtensions(this.@Platform, "/calvanex/heatmap/js");
            }
            @__output.Write("<script type=\"text/javascript\">\n        function logout() { $(\'#logout-form\')[0]." +
                    "submit() }\n        $(\"#onFinishExam\").off(\'click\').on(\'click\', function () {\n  " +
                    "          logout();\n        });\n\n        ");
            if (this.@Model.@EnableUserTracking)
            {
                @__output.Write(" \n            $(document).ready(function () {\n                calvanexTracking.st" +
                        "art({\n                    mouseMovementIntervalSeconds: \'");
                @__output.Write(this.@Model.@MouseMovementIntervalSeconds);
                @__output.Write("\',\n                    userActivityIntervalSeconds: \'");
                @__output.Write(this.@Model.@UserActivityIntervalSeconds);
                @__output.Write("\',\n                    buildUniqueSelectorsForSiblingElements: true,\n    " +
                        "                source: 8,\n                    nodeId: \'");
                @__output.Write(this.@Model.@NodeId);
                @__output.Write("\',\n                    clientId: \'");
                @__output.Write(this.@Model.@ClientId);
                @__output.Write("\',\n                    clientVersion: \'");
                @__output.Write(this.@Model.@ClientVersion);
                @__output.Write("\',\n                    payload: {\n                        url: window.locatio" +
                        "n.href,\n                        employeeId: \'");
                @__output.Write(this.@Model.@ConcreteEmployeeId);
                @__output.Write("\',\n                    }\n                });\n            });\n        ");
            }
            if (this.@Model.@AllowHeatmaps)
            {
                @__output.Write("\n            addDemoMouseMovementsHeatmap(\'");
                @__output.Write(global::Calvanex.I18N.Calvanex.Exam.HideHeatmap);
                @__output.Write("\', \'");
                @__output.Write(global::Calvanex.I18N.Calvanex.Exam.ShowHeatmap);
                @__output.Write("\', 8);\n        ");
            }
            @__output.Write("\n\n        $(function () {\n            $.Calvanex.HeaderTooltip.ShowEmployeeName(\'");
            @__output.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(this.@Model.@EmployeeFullName));
            @__output.Write("\');\n        });\n    </script>\n");
        }
        
        void @__BuildControl_Content1(global::System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__Render_Content1);
        }
        
        void @__BuildControl__bctrl_4(global::System.Web.UI.Control @__ctrl)
        {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <style>\n        #courses-tree { font-family: Roboto, Sans-serif !importa" +
                        "nt; }\n\n        body {\n            min-width: 900px;\n        }\n\n        body >" +
                        " .wrapper {\n            position: relative;\n            width: 100%;\n         " +
                        "   height: 100%;\n        }\n    </style>\n"));
        }
        
        void @__Render__bctrl_5(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control @__parameterContainer)
        {
            @__output.Write("\n    <div class=\"sub-navbar-container\">\n        <ul class=\"sub-navbar-list px-8\">" +
                    "\n            <li class=\"sub-navbar-item previous-page-item\">\n                <a h" +
                    "ref=\"");
            @__output.Write(this.@Url.RouteUrl("Default", new {controller = "Splash", action = "Index", id = ""}));
            @__output.Write("\" class=\"sub-navbar-link\">\n                    <span class=\"previous-page-ico" +
                    "n\"></span>\n                    ");
            @__output.Write(global::Calvanex.I18N.Calvanex.Exam.ModeSelect);
            @__output.Write("\n                </a>\n            </li>\n            <li class=\"sub-navbar-it" +
                    "em sub-navbar-item-select\">\n                <a class=\"sub-navbar-link\"\r\n  " +
                    "                  href=\"#\">\n                    ");
            @__output.Write(global::Calvanex.I18N.Calvanex.Exam.AllExams);
            @__output.Write("\n                </a>\n            </li>\n        </ul>\n    </div>\n");
        }
        
        void @__BuildControl__bctrl_5(global::System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_5);
        }
        
        void @__Render__bctrl_6(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control @__parameterContainer)
        {
            @__output.Write("\n    ");
            global::System.Web.Mvc.Html.RenderPartialExtensions.@RenderPartial(this.@Html, "CoursesList");
        }
        
        void @__BuildControl__bctrl_6(global::System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_6);
        }
        
        [global::System.ObsoleteAttribute()]
        protected override int @AutoHandlers
        {
            get
            {
                return global::Calvanex.Exam.Views.Home.IndexPage.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Exam.Views.Home.IndexPage.@__autoHandlers = value;
            }
        }
        
        void @__BuildControlTree(global::Calvanex.Exam.Views.Home.IndexPage @__ctrl)
        {
            this.@MasterPageFile = "/Views/Shared/SimpleLayoutExam.master";
            this.@InitializeCulture();
            this.@AddContentTemplate("Calvanex_Head", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__bctrl_3));
            global::System.Web.UI.IParserAccessor @__pa = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__pa.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.@AddContentTemplate("Calvanex_Status", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl_Content1));
            @__pa.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.@AddContentTemplate("Calvanex_Css", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__bctrl_4));
            @__pa.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.@AddContentTemplate("Calvanex_TopRight", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__bctrl_5));
            @__pa.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.@AddContentTemplate("Calvanex_Content", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__bctrl_6));
        }
        
        protected override void @FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Exam.Views.Home.IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.@AddWrappedFileDependencies(global::Calvanex.Exam.Views.Home.IndexPage.@__fileDependencies);
            this.@Request.@ValidateInput();
        }
        
        public override int GetTypeHashCode()
        {
            return 833309074;
        }
    }
}
