/*
 * Renders a catalogue tree of topic questions for the model's TopicId, together with the client
 * templates that show each node's questions as a checkable table. Rendering runs only through
 * __RenderTree, which FrameworkInitialize registers as the render delegate. __RenderTree writes,
 * in order, the shared table templates, the question-info and questionsTableTemplate script
 * templates, the catalogue, and a script that records the topic id on the page. The catalogue
 * options and the row action refer to those template ids by name, so the ids must match.
 */
namespace Calvanex.Normative.Views.ManageDataSet
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    using Calvanex;
    using Calvanex.UI.LearningCenter.Helpers;
    using Calvanex.I18N;
    using Calvanex.Web.Controllers;
    using Calvanex.Core.Mvc;
    using Calvanex.UI;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.Mvc;
    using Calvanex.Normative.ViewModels;
    
    
    public class TopicQuestionsTreeUserControl : 
        global::System.Web.Mvc.ViewUserControl<global::Calvanex.Normative.ViewModels.QuestionsTreeViewModel>
    {
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain: the first
        /// constructor call sets it and later calls skip the block.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// all.
        /// </summary>
        private static int @__autoHandlers;
        
        public TopicQuestionsTreeUserControl()
        {
            base.AppRelativeVirtualPath = "~/Views/ManageDataSet/TopicQuestionsTree.ascx";
            if ((global::Calvanex.Normative.Views.ManageDataSet.TopicQuestionsTreeUserControl.@__initialized == false))
            {
                global::Calvanex.Normative.Views.ManageDataSet.TopicQuestionsTreeUserControl.@__initialized = true;
            }
        }
        
        [global::System.Obsolete()]
        protected override int @AutoHandlers
        {
            get
            {
                return global::Calvanex.Normative.Views.ManageDataSet.TopicQuestionsTreeUserControl.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Normative.Views.ManageDataSet.TopicQuestionsTreeUserControl.@__autoHandlers = value;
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
        /// Hides the base Profile with a version cast to DefaultProfile; if the configured profile
        /// is of another type, the cast throws.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the whole control in place of child-control rendering, because __BuildControlTree
        /// registers it as the render delegate.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
        {
            #pragma warning disable 1591
            // The shared table templates come before the templates below that use the 'table'
            // binding and the doTEngine body engine.
            base.Html.RenderPartial("TableTemplates");
            base.Html.RenderPartial("TableTemplates_doT");
            @__output.Write("<script type=\"text/html\" id=\"question-info\">\n    <a href=\"#\"\n        data-bind=\"click: function() { \n            window.showQuestion({{= ko.utils.unwrapObservable(it.$data.Id) }}); \n        }\"\n        class=\"icon icon-info action\" title=\"");
            @__output.Write(global::Calvanex.I18N.Calvanex.Selection.ShowQuestion);
            // DynamicContentTemplate names questionsTableTemplate, and its RowAction points at the
            // question-info template above, so renaming either id breaks the link. Rows start
            // checked from the node's nodeChecked value.
            @__output.Write("\"></a>\n</script>\n\n<script type=\"text/html\" id=\"questionsTableTemplate\">\n    <div style=\"clear: both;\"></div>\n    <div class=\"tree-table-wrapper table-with-topic-questions\" data-bind=\"\n    table: {\n        paging: false,\n        sorting: false,\n        checkboxes: true,\n        rowHighlighting: true,\n        bodyTemplateEngine: \'doTEngine\',\n        checkboxesInitialChecked: $data.nodeChecked(),\n        actions: [new RowAction(\'\', null, { templateId: \'question-info\' })]\n    },\n    tableColumns: [{ name: \'Text\', caption: \'");
            @__output.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(global::Calvanex.I18N.Calvanex.Selection.QuestionText)));
            @__output.Write("\' }],\n    tableData: templateData,\n    tableRowsChecked: nodeChecked\">\n    </div>\n</script>\n<div id=\"question-dialog\"></div>\n\n<div class=\"catalogue-with-topic-questions\">\n    ");
            // Builds the tree from Model.Items, collapsed and with checkboxes, using doT templates
            // and no highlighting. A node's content comes from GetTopicQuestionsForDocument on the
            // current controller, with TopicId passed as the route value questionId, and is shown
            // through questionsTableTemplate.
            global::Calvanex.UI.LearningCenter.Helpers.CatalogueHelpers.Catalogue<global::Calvanex.Normative.ViewModels.QuestionsTreeViewModel>(base.Html, new global::Calvanex.UI.LearningCenter.Helpers.CatalogueOptions {
                        TreeData = base.Model.Items, 
                        TemplateEngine = global::Calvanex.UI.Helpers.TemplateEngines.DoT, 
                        DynamicContentUrl = base.Url.Action("GetTopicQuestionsForDocument", new {questionId = base.Model.TopicId}), 
                        DynamicContentTemplate = "questionsTableTemplate", 
                        InitialExpanded = false, 
                        ShowCheckBoxes = true, 
                        Highlighting = false
                    });
            // Stores the topic id with jQuery data() on the topic-questions-content element, which
            // this control does not emit; if that element is absent, the call has no effect.
            @__output.Write("</div>\n\n<script type=\"text/javascript\">\n    $(\"#topic-questions-content\").data(\"topicId\", \"");
            @__output.Write(base.Model.TopicId);
            @__output.Write("\");\n</script>");
            #pragma warning restore 1591
        }
        
        private void __BuildControlTree(global::Calvanex.Normative.Views.ManageDataSet.TopicQuestionsTreeUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// The base initializes first, then the string resource is attached, and only then is the
        /// render delegate set.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Normative.Views.ManageDataSet.TopicQuestionsTreeUserControl.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
