/*
 * Writes a test protocol: the ProtocolInfo and AnswerResultTemplate partials, then an answers
 * heading and a non-sorted, non-paged table of number, question, answer and correctness, where the
 * correctness column uses the answer-result template. With question info allowed, each row gets a
 * template action, and its template partial is rendered only when templates are not omitted.
 */
namespace Calvanex.UI.LearningCenter.Helpers {
  using System.Web.Mvc;
  using System.Web.Mvc.Html;

  using Calvanex;
  using Calvanex.I18N;
  using Calvanex.I18N.Domain;
  using Calvanex.UI.Helpers;

  public static class TestingProtocolHelpers {
    public static void TestingProtocol(this HtmlHelper html, bool allowQuestionInfo = true, bool omitTemplates = true) {
      var writer = html.ViewContext.Writer;
      html.RenderPartial("ProtocolInfo");
      html.RenderPartial("AnswerResultTemplate");

      writer.Write("<h1>Ответы</h1>");
      writer.Write("<div class=\"block\">");
      var resultsOptions = new TableOptions {OmitTemplates = omitTemplates,
                                                Sorting = false, Paging = false,
                                                Columns = new[] {
                                                  new ColumnOptions("Number", Attempt.Number, null, true),
                                                  new ColumnOptions("Question", Attempt.Question, null, true),
                                                  new ColumnOptions("Answer", Attempt.Answer, null, true),
                                                  new ColumnOptions("Correct", Attempt.AnswerCorrect, null, true) {TemplateId = "answer-result"},
                                                }};
      if (allowQuestionInfo) {
        if (!omitTemplates)  html.RenderPartial("QuestionInfoActionTemplate");
        // The action is attached even when omitTemplates is true, in which case the
        // question-info-action template must come from elsewhere on the page.
        resultsOptions.Actions = new RowAction[] {new TemplateAction("question-info-action")};
      }

      html.Table(resultsOptions, new {dataId = "test-results"});
      writer.Write("</div>");
    }
  }
}
