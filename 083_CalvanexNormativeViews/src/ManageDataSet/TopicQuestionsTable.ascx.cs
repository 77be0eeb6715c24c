/*
 * Renders one topic's questions as a paged, unsorted table with checkboxes and row highlighting;
 * its rows are loaded from GetTopicQuestions for Model.TopicId. Each row gets two actions from
 * Knockout templates written first. One is an info icon that calls window.showQuestion with the
 * row's Id. The other is a tip icon that, on mouseover, builds content with branchBuilder from the
 * row's Tree and shows it in a floating tip.
 */
namespace Calvanex.Normative.Views.ManageDataSet
{
    using System.Web.Mvc;
    using System.Web.UI;
    using Calvanex.UI.Helpers;
    using Selection = Calvanex.I18N.Calvanex.Selection;

    public class TopicQuestionsTableUserControl : ViewUserControl<ViewModels.GetTopicQuestionsViewModel>
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"float-tip\"></div>\n\n<script type=\"text/html\" id=\"show-question-action\">\n    <a title=\"");
            writer.Write(Selection.ShowQuestion);
            // The tip is placed at the icon's right edge, level with its top: an icon at left 120
            // with an outer width of 16 gives a tip at left 136.
            writer.Write("\" href=\"#\" class=\"icon icon-info action\" \n        data-bind=\"click: function () { window.showQuestion($data.Id()); }\"></a>\n</script>\n\n<script type=\"text/html\" id=\"show-question-tip-action\">\n    <a href=\"#\" class=\"icon icon-info-tip action\"\n        data-bind=\"event: { \n            mouseover: function (data, event) {\n                var content = branchBuilder(data.Tree);\n                var domEl = $(event.target);\n                var pos = domEl.offset();\n                pos.left += domEl.outerWidth(false);\n                $.Calvanex.FloatTip.showToolTip(content, pos);\n            }, \n            mouseout: $.Calvanex.FloatTip.hideToolTip \n        }\"></a>\n</script>\n\n<div>\n    ");

            var options = new TableOptions();
            options.SelectUrl = Url.Action("GetTopicQuestions", new { topicId = Model.TopicId });
            options.Sorting = false;
            options.Checkboxes = true;
            options.RowsHighlighting = true;
            options.Paging = true;
            options.Columns = new[] { new ColumnOptions("Question", Selection.QuestionText, null, true, null) };
            options.Actions = new RowAction[] { new TemplateAction("show-question-tip-action"), new TemplateAction("show-question-action") };
            // The extra object becomes HTML attributes of the table: the class topic-questions and
            // the id table-with-topic-questions.
            TableHelpers.Table(Html, options, new { @class = "topic-questions", id = "table-with-topic-questions" });

            // The topic id is stored as a quoted string in the jQuery data of
            // #topic-questions-content, so code that reads it gets a string, not a number.
            writer.Write("<script type=\"text/javascript\">\n        $(\"#topic-questions-content\").data(\"topicId\", \"");
            writer.Write(Model.TopicId);
            writer.Write("\");\n    </script>\n</div>");
        }
    }
}
