using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using Calvanex.UI.Helpers;

namespace Calvanex.Competition.Views.ExamCompetitionChart
{
    public partial class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Competition.ViewModels.ExamCompetitionChartViewModel>
    {
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;

        public IndexPage()
        {
            AppRelativeVirtualPath = "~/Views/ExamCompetitionChart/Index.aspx";
            if (!__initialized)
            {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/CompetitionBase.master";
                dependencies[1] = "~/Views/ExamCompetitionChart/Index.aspx";
                __fileDependencies = GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        [Obsolete]
        protected override int AutoHandlers
        {
            get { return __autoHandlers; }
            set { __autoHandlers = value; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        private void __BuildControlTree(IndexPage __ctrl)
        {
            Title = "NORMELIA";
            MasterPageFile = "/Views/Shared/CompetitionBase.master";
            InitializeCulture();

            AddContentTemplate("Calvanex_CompetitionBase_Css", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__Css));
            System.Web.UI.IParserAccessor __parser = (System.Web.UI.IParserAccessor)__ctrl;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));

            AddContentTemplate("Calvanex_CompetitionBase_Js", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__Js));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));

            AddContentTemplate("Calvanex_CompetitionBase_Top", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__Top));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));

            AddContentTemplate("Calvanex_CompetitionBase_Content", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__Content));
        }

        private void __BuildControl__Content(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t<center>\n\t\t<div id=\"chart-border\" style=\"margin-top: 55px;\">\n" +
                        "\t\t\t<div id=\"chart\"></div>\n\t\t</div>\n\t</center>\n"));
        }

        private void __Render__Js(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n\t");
            Platform.RenderExtensions("/calvanex/competition/exam/js");
            __output.Write("<script type=\"text/javascript\">\n" +
                "        $(document).ready(function () {\n" +
                "            $.Calvanex.ExamChart.Init(\n" +
                "                \"");
            __output.Write(Url.Action("GetCompetitionData"));
            __output.Write("\", \n                \"");
            __output.Write(Url.Action("GetCompetitionPlaces"));
            __output.Write("\", \n                \"");
            __output.Write(Url.Action("StopCompetition"));
            __output.Write("\", \n" +
                "                'chart', \n" +
                "                $(\".chart-timer-time\"), \n" +
                "                $(\".chart-timer-table\"), \n" +
                "                'chart-border', \n" +
                "                200, \n" +
                "                230,\n" +
                "                ");
            __output.Write(Model.VerticalNames.ToString().ToLower());
            __output.Write(");\n        });\n    </script>\n");
        }

        private void __BuildControl__Js(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__Js));
        }

        private void __Render__Css(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/competition/chart/css");
            __output.Write("<!--[if lte IE 6]><link href=\"/Content/calvanex.competition.ie.css\" rel=\"stylesheet\" /><!" +
                "[endif]-->");
            __output.Write("\n    <style type=\"text/css\">\n        ");
            __output.Write(Model.ChartCss);
            __output.Write("\n    </style>\n");
        }

        private void __BuildControl__Css(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__Css));
        }

        private void __Render__Top(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    <div id=\"float-tip\"></div>\n    <div id=\"chart-top-wrapper\">\n        <div style=\"" +
                "text-align: left; height: 80px;\" >\n            <d" +
                "iv class=\"chart-text\"><span>");
            __output.Write(Calvanex.I18N.Calvanex.Competition.ActivityDiagram);
            __output.Write("</span></div>\n        </div>\n        <div style=\"position: absolute; right: 62px; to" +
                "p: 37px;\">\n            <div class=\"competition-info-block small-block\">\n            " +
                "    <div class=\"name\">");
            __output.Write(Calvanex.I18N.Calvanex.Competition.CompetitionTime);
            __output.Write("</div>\n                <div>\n                    <div class=\"chart-timer-time " +
                "value\"></div>\n                </div>\n            </div>\n        </div>\n   " +
                " </div>\n");
        }

        private void __BuildControl__Top(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__Top));
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
            AddWrappedFileDependencies(__fileDependencies);
            Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            return 1535803826;
        }

        static IndexPage()
        {
        }
    }
}
