/*
 * Writes the frame in which a topic's questions are shown: a heading that names the excerpt and
 * the topic, two toggle links, an empty #topic-questions-content area and a startup script. The
 * script keeps the topic id and defines window.showQuestion, which posts a question id to
 * ShowQuestion and shows the returned HTML in a modal 650px dialog. It also wires the links to
 * toogleButtons.showQuestionsInTree and showQuestionsInTable, and opens the tree view first.
 */
namespace Calvanex.Normative.Views.ManageDataSet
{
    using System.Web.Mvc;
    using System.Web.UI;
    using Calvanex.Normative.ViewModels;
    using Selection = Calvanex.I18N.Calvanex.Selection;

    /// <summary>
    /// Представление для построения контейнера, используемого для отображения вопросов из темы.
    /// </summary>
    public class TopicQuestionsContentContainerUserControl : ViewUserControl<GetTopicQuestionsContentContainerViewModel>
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<link href=\"/Content/Calvanex.Normative.TopicQuestionsContentContainer.css\" rel=\"stylesheet\">\n\n<div id=\"question-dialog\"></div>\n\n<div style=\"width: 100%; overflow: hidden;\">\n    <h1 class=\"topic-questions-header\">\n        ");
            writer.Write(Selection.QuestionsInExcerpt);
            writer.Write(" &laquo;");
            // The model names are HTML-encoded, while the resource labels around them are written
            // as they are.
            writer.WriteEncodedText(Model.ExcerptName);
            writer.Write("&raquo;, \n        ");
            writer.Write(Selection.Topic);
            writer.Write(" &laquo;");
            writer.WriteEncodedText(Model.TopicName);
            writer.Write("&raquo;\n    </h1>\n</div>\n\n<div class=\"topic-questions-toggle\">\n    <table class=\"form-table\" style=\"margin-bottom: 6px;\">\n        <tr class=\"first\">\n            <td colspan=\"2\">\n                <a class=\"topic-questions-toggle-button\" id=\"toggle-button-tree\" href=\"#\">\n                    ");
            writer.Write(Selection.QuestionsInDocuments);
            writer.Write("\n                </a>\n                <span>&nbsp;/&nbsp;</span>\n                <a class=\"topic-questions-toggle-button\" id=\"toggle-button-table\" href=\"#\">\n                    ");
            writer.Write(Selection.Questions);
            writer.Write("\n                </a>\n            </td>\n        </tr>\n    </table>\n    <div id=\"topic-questions-content\"></div>\n</div>\n\n<script type=\"text/javascript\">\n    $(function () {\n        var topicId = ");
            // The topic id is written unquoted, so it enters the script as a literal, and the same
            // value is passed to both toggle functions.
            writer.Write(Model.TopicId);
            writer.Write(";\n\n        window.showQuestion = function (questionId) {\n            $.post('");
            // The topic id travels as a route value in the URL, and the question id goes in the
            // POST body as questionInSelectionId. Each response replaces the content of
            // #question-dialog before the dialog opens.
            writer.Write(Url.Action("ShowQuestion", new { topicId = Model.TopicId }));
            writer.Write("', { questionInSelectionId: questionId }, function (html) {\n                $(\"#question-dialog\").html(html);\n\n                $(\"#question-dialog\").olimpdialog({\n                    title: '");
            writer.Write(Selection.Question);
            writer.Write("',\n                width: 650,\n                resizable: false,\n                modal: true\n            });\n        });\n            return false;\n        }\n\n        $(\"#toggle-button-tree\").on('click', function() {\n            toogleButtons.showQuestionsInTree(topicId);\n        });\n\n        $(\"#toggle-button-table\").on('click', function() {\n            toogleButtons.showQuestionsInTable(topicId);\n        });\n\n        toogleButtons.showQuestionsInTree(topicId);\n    });\n</script>\n");
        }
    }
}
