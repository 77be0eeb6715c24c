/*
 * Builds the normative catalogue page inside Normative.master, filling two placeholders. The Js
 * placeholder loads the page's client extensions and configures $.Calvanex.Normative.Info with
 * action URLs and the model's selections. The Content placeholder holds the tree, the statistics,
 * a floating selection menu and dialogs. __BuildControlTree registers a template for each
 * placeholder, and each template sets __Render__bctrl_10 or __Render__bctrl_11 as its render
 * delegate. The constructor builds the file dependency list once, and FrameworkInitialize attaches
 * it to each instance before turning on request validation.
 */
namespace Calvanex.Normative.Views.NormativeInfo
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    using Calvanex;
    using Calvanex.I18N;
    using Calvanex.Web.Controllers;
    using Calvanex.Core.Mvc;
    using Calvanex.UI;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.Mvc;
    using Calvanex.UI.LearningCenter.Helpers;
    using Calvanex.Normative.ViewModels;
    
    
    public class IndexPage : global::Calvanex.Core.Mvc.CalvanexViewPage<global::Calvanex.Normative.ViewModels.NormativeInfoIndexViewModel>, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Static flag, so the dependency list below is built only on the first construction in the
        /// application domain.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency object shared by every instance and attached to each one in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        public IndexPage()
        {
            this.AppRelativeVirtualPath = "~/Views/NormativeInfo/Index.aspx";
            if ((global::Calvanex.Normative.Views.NormativeInfo.IndexPage.@__initialized == false))
            {
                string[] dependencies;
                dependencies = new string[2];
                // The master path and the page path are both app-relative. Both must
                // stay in step with MasterPageFile below.
                dependencies[0] = "~/Views/Shared/Normative.master";
                dependencies[1] = "~/Views/NormativeInfo/Index.aspx";
                // GetWrappedFileDependencies turns the path array into the object that
                // AddWrappedFileDependencies takes; storing it statically lets later instances
                // reuse it without rebuilding.
                global::Calvanex.Normative.Views.NormativeInfo.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Normative.Views.NormativeInfo.IndexPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Backed by a static field, so one instance's setting applies to all.
        /// </summary>
        [global::System.Obsolete()]
        protected override int @AutoHandlers
        {
            get
            {
                return global::Calvanex.Normative.Views.NormativeInfo.IndexPage.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Normative.Views.NormativeInfo.IndexPage.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile; a profile of another type makes the cast
        /// throw.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Sets the master page, then registers content templates under ids that must match
        /// ContentPlaceHolder ids in Normative.master, or the page fails to build.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Normative.Views.NormativeInfo.IndexPage @__ctrl)
        {
            this.MasterPageFile = "~/Views/Shared/Normative.master";
            this.InitializeCulture();
            // The template for the Js placeholder renders through __Render__bctrl_10.
            this.AddContentTemplate("Calvanex_Normative_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_10)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            // The template for the Content placeholder renders through __Render__bctrl_11.
            this.AddContentTemplate("Calvanex_Normative_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_11)));
        }
        
        /// <summary>
        /// Writes the Js placeholder: the client extensions registered under
        /// /calvanex/normative/info/js, then the setup call that uses them.
        /// </summary>
        private void __Render__bctrl_10(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
        {
            #pragma warning disable 1591
            @__output.Write("\n");
            this.Platform.RenderExtensions("/calvanex/normative/info/js");
            // Each URL comes from Url.Action with only an action name, so it targets the
            // controller that rendered this page.
            @__output.Write("<script type=\"text/javascript\">\n    $.Calvanex.Normative.Info.setup({\n        questionInfoUrl: \'");
            @__output.Write(this.Url.Action("QuestionInfo"));
            @__output.Write("\',\n        addUrl: \'");
            @__output.Write(this.Url.Action("Add"));
            @__output.Write("\',\n        removeUrl: \'");
            @__output.Write(this.Url.Action("Remove"));
            @__output.Write("\',\n        getSelectionDataUrl: \'");
            @__output.Write(this.Url.Action("GetSelectionData"));
            @__output.Write("\',\n        getHighlightedUrl: \'");
            @__output.Write(this.Url.Action("GetHighlighted"));
            @__output.Write("\',\n        selections: ");
            // Selections is written without quotes or encoding, so its string form must already be
            // a valid JavaScript expression, such as a JSON array.
            @__output.Write(this.Model.Selections);
            // The combobox calls wait for DOM ready because the two select elements are written
            // later, in the Content placeholder.
            @__output.Write("\n    });\n\n    $(function() {\n        $(\'#selection-menu-excerpts\').combobox();\n        $(\'#selection-menu-topics\').combobox();\n    });\n</script>\n");
            #pragma warning restore 1591
        }
        
        private void __BuildControl__bctrl_10(global::System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_10));
        }
        
        /// <summary>
        /// Writes the Content placeholder in page order: templates, heading, tree and statistics
        /// columns, selection menu, and dialogs.
        /// </summary>
        private void __Render__bctrl_11(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
        {
            #pragma warning disable 1591
            @__output.Write("\n\n");
            // Client validation is enabled before the CreateTopicDialog partial further down is
            // rendered, so that form's fields carry client validation rules.
            this.Html.EnableClientValidation();
            // The table templates come before questionsTableTemplate, which uses the 'table'
            // binding and the doTEngine body engine.
            base.Html.RenderPartial("TableTemplates");
            base.Html.RenderPartial("TableTemplates_doT");
            @__output.Write("<h1>");
            @__output.Write(global::Calvanex.I18N.Calvanex.Info.WorkingWithCatalogue);
            // The row action calls showQuestionInfo, which is not defined in this markup, passing
            // the question id as a quoted string.
            @__output.Write("</h1>\n\n<script type=\"text/html\" id=\"question-info\">\n    <a href=\"javascript:showQuestionInfo(\n        \'{{= ko.utils.unwrapObservable(it.$data.Id) }}\')\" class=\"icon icon-info action\" title=\"");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.InformationAboutQuestion);
            // Rows are grouped under their TopicName and start checked from the node's nodeChecked
            // value.
            @__output.Write("\"></a>\n</script>\n\n<script type=\"text/html\" id=\"questionsTableTemplate\">\n    <div style=\"clear: both;\"></div>\n    <div class=\"tree-table-wrapper\" data-bind=\"\n        table: { \n            paging: false, \n            sorting: false, \n            checkboxes: true, \n            groupBy: \'TopicName\', \n            checkboxesInitialChecked: $data.nodeChecked(),\n            rowHighlighting: true,\n            bodyTemplateEngine: \'doTEngine\',\n            actions:[new RowAction(\'\', null, { templateId:\'question-info\' })]\n        },\n        tableColumns: [{ name: \'Text\', caption: \'");
            // Encodes twice, first as a JavaScript string and then as an HTML attribute, because
            // the caption sits in a single-quoted string inside the data-bind attribute.
            @__output.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(global::Calvanex.I18N.Calvanex.NormativeTest.Question)));
            @__output.Write("\' }],\n        tableData: templateData,\n        tableRowsChecked: nodeChecked\">\n    </div>\n</script>\n    \n");
            base.Html.RenderPartial("AnswerResultTemplate");
            @__output.Write("<div class=\"block\" style=\"margin-bottom: 80px;\">\n    <table style=\"width: 100%;\">\n        <tr>\n            <td style=\"width: 350px; vertical-align: top; padding-right: 20px;\">\n                <div id=\'normative-tree\'> \n                    ");
            // The NormativeTree partial fills the left column; its links replace the contents of
            // the normative-current div on the right.
            base.Html.RenderPartial("NormativeTree");
            @__output.Write("</div>\n            </td>\n            <td style=\"vertical-align: top; padding-left: 20px; border-left: solid 1px #C7CBD4;\">\n                <div id=\"normative-current\">\n                    <h1>");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.StatisticsNormativeHeader);
            @__output.Write("</h1>\n                    <div class=\"block\">\n                    ");
            // RenderAction runs the GetNormativeStat child action and writes its output straight
            // into this block.
            base.Html.RenderAction("GetNormativeStat");
            // The menu shows only while menuVisible is true. Each select binds its options, uses
            // Name as the option text and binds the chosen value.
            @__output.Write("</div>\n                </div>\n            </td>\n        </tr>\n    </table>\n</div>\n\n<div id=\"selection-menu\" data-bind=\"visible: menuVisible\" class=\"button-float-container\">\n    <div class=\"float-container-menu\">\n        <table>\n            <tr>\n                <td style=\"padding-right: 10px; border-right: solid 1px #C7CBD4;\">\n                    <div style=\"font-size: 11px; font-weight: bold;\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.CurrentSample);
            // The ids selection-menu-excerpts and selection-menu-topics must match the combobox
            // calls in the Js placeholder.
            @__output.Write(":</div>\n                    <select id=\"selection-menu-excerpts\" style=\"width: 250px;\" data-bind=\"\r\n                        options: selections,\r\n                        optionsText: \'Name\',\r\n                        optionsCaption: \'");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.NewSample);
            @__output.Write("\',\r\n                        value: selection\">\n                    </select>\n                </td>\n                <td style=\"padding: 0 10px; border-right: solid 1px #C7CBD4;\">\n                    <div style=\"font-size: 11px; font-weight: bold;\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.CurrentTopic);
            @__output.Write(":</div>\n                    <select id=\"selection-menu-topics\" style=\"width: 250px;\" data-bind=\"\r\n                        options: topics,\r\n                        optionsText: \'Name\',\r\n                        optionsCaption: \'");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.NewTopic);
            // The save and remove handlers come from the client view model; both buttons are type
            // "button", so neither submits a form.
            @__output.Write("\',\r\n                        value: topic\">\n                    </select>\n                </td>\n                <td style=\"padding-left: 10px;\">\n                    <button data-bind=\"click: save\" type=\"button\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.Add);
            @__output.Write("</button>\n                    <button data-bind=\"click: remove\" type=\"button\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.Delete);
            @__output.Write("</button>\n                </td>\n            </tr>\n        </table>\n    </div>\n</div>\t\n\n<div id=\"create-topic-dialog\">\n");
            // The dialog gets a new, empty model, so SelectionId, SelectionName and TopicName all
            // start blank.
            base.Html.RenderPartial("CreateTopicDialog", new global::Calvanex.Normative.ViewModels.NormativeInfoCreateSelectionAndTopic());
            @__output.Write("</div>\n\n<div id=\"question-dialog\"></div>\n\n");
            #pragma warning restore 1591
        }
        
        private void __BuildControl__bctrl_11(global::System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_11));
        }
        
        /// <summary>
        /// The order is base, string resource, control tree, shared file dependencies, then input
        /// validation.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Normative.Views.NormativeInfo.IndexPage.@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Normative.Views.NormativeInfo.IndexPage.@__fileDependencies);
            // Turns on request validation, so later reads of form, query string or cookie values
            // throw if they hold potentially dangerous markup.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns the same fixed value for every instance.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 1143426025;
        }
    }
}
