/*
 * Renders the competition chart page by filling four placeholders of the CompetitionBase master.
 * The placeholders receive a style block with chart CSS from the model, a script that starts the
 * client-side chart sync, a header strip with a localized caption, and the empty chart containers.
 * The constructor records the master and view files as dependencies once per type, and
 * FrameworkInitialize later attaches that list while building the control tree. The element ids
 * 'chart' and 'chart-border' passed to the script must match the divs written into the content
 * placeholder.
 */
namespace Calvanex.Competition.Views.SyncAnswerCompetitionChart {
    using System;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Profile;
    using Calvanex.Competition.ViewModels;
    using Calvanex.UI.Helpers;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;

    public class IndexPage : CalvanexViewPage<CompetitionChartViewModel>, System.Web.SessionState.IRequiresSessionState {

        /// <summary>
        /// Static, so the one-time dependency setup in the constructor is shared by every instance
        /// of this page type.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        /// <summary>
        /// Filled by the first constructor call and reused by FrameworkInitialize for every later
        /// request.
        /// </summary>
        private static object __fileDependencies;
        private static int __autoHandlers;

        /// <summary>
        /// Only the first instance, while __initialized is still false, builds the dependency list
        /// from the master path and this view's path.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/SyncAnswerCompetitionChart/Index.aspx";
            if ((__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/CompetitionBase.master";
                dependencies[1] = "~/Views/SyncAnswerCompetitionChart/Index.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// The master page file is set before any content template is registered. Each key must
        /// name a placeholder in the master. The literal newlines are the whitespace that sits
        /// between the content blocks.
        /// </summary>
        private void __BuildControlTree(IndexPage __ctrl) {
            this.Title = "NORMELIA";
            this.MasterPageFile = "/Views/Shared/CompetitionBase.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_CompetitionBase_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl_Content4)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Calvanex_CompetitionBase_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl_Content3)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Calvanex_CompetitionBase_Top", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl_Content5)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Calvanex_CompetitionBase_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl_Content2)));
        }

        /// <summary>
        /// Writes straight to the output when the Css placeholder renders, instead of adding child
        /// controls.
        /// </summary>
        private void __Render_Content4(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");

            this.Platform.RenderExtensions("/calvanex/competition/chart/css");

            // The conditional comment makes only Internet Explorer 6 and older load the extra
            // stylesheet.
            __output.Write("<!--[if lte IE 6]><link href=\"/Content/calvanex.competition.ie.css\" rel=\"stylesheet\" /><![endif]-->");
            __output.Write("\n    <style type=\"text/css\">\n        ");

            // The model's chart CSS is inserted as is inside the style element.
            __output.Write(this.Model.ChartCss);

            __output.Write("\n    </style>\n");

        }

        private void __BuildControl_Content4(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render_Content4));
        }

        private void __Render_Content3(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");

            this.Platform.RenderExtensions("/calvanex/competition/sync-test/js");

            // ChartSync.Init receives, in order, the data URL, the places URL, the chart element
            // id, the border element id, the numbers 80 and 200, and the axis flag.
            __output.Write("<script type=\"text/javascript\">\n        $(document).ready(function () {\n            $.Calvanex.ChartSync.Init(\n                \"");

            __output.Write(this.Url.Action("GetCompetitionData"));

            __output.Write("\", \n                \"");

            __output.Write(this.Url.Action("GetCompetitionPlaces"));

            __output.Write("\", \n                \'chart\',\n                \'chart-border\', \n                80, \n                200, \n                ");

            // bool.ToString gives "True" or "False", and ToLower turns that into a JavaScript
            // literal: true becomes "true".
            __output.Write(this.Model.ShowAxisOnTop.ToString().ToLower());

            __output.Write(");\n        });\n    </script>\n");

        }

        private void __BuildControl_Content3(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render_Content3));
        }

        private void __Render_Content5(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // A one-cell table that holds only the localized caption.
            __output.Write("\n    <div id=\"chart-top-wrapper\">\n        <table id=\"chart-top\" cellpadding=\"0\" cellspacing=\"0\">\n            <tr>\n                <td class=\"chart-text\">\n                    <span>");

            __output.Write(Calvanex.I18N.Calvanex.Competition.ActivityDiagram);

            __output.Write("</span>\n                </td>\n            </tr>\n        </table>\n    </div>\n");

        }

        private void __BuildControl_Content5(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render_Content5));
        }

        private void __BuildControl_Content2(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            // Static markup. The ids here are the targets named in the Init call in the Js
            // placeholder.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t<center>\n\t\t<div id=\"chart-border\">\n\t\t\t<div id=\"chart\"></div>\n\t\t</div>\n\t</center>\n"));

        }

        /// <summary>
        /// The order matters: the base setup runs first, then the tree is built, then the cached
        /// dependencies are attached. ValidateInput makes later reads of request collections
        /// subject to request validation.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// A fixed value per page type, unrelated to any instance data.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1700435949;
        }
    }
}
