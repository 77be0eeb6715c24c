/*
 * Writes parts of a given answer into the view: the question text, the chosen answers' contents
 * and links to the instruction items behind the question.
 */
using System.Linq;
using System.Web.Mvc;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.UI
{
	public static class GivenAnswerExtensions
	{
		public static void RenderQuestionText(this HtmlHelper html, GivenAnswer answer)
		{
			html.ViewContext.Writer.Write(answer.QuestionText);
		}

		public static void RenderAnswerText(this HtmlHelper html, GivenAnswer answer)
		{
			var writer = html.ViewContext.Writer;

			// Answers are written in Id order, with null content treated as empty and the hidden
			// separator paragraph stripped, and nothing placed between them.
			foreach (var text in answer.AnswerIds.OrderBy(a => a.Id).Select(a => (a.Content ?? "").Replace("<p style=\"display: none;\">MATCHED PARTS SEPARATOR</p>", "")))
			{
				writer.Write(text);
			}
		}

		public static void RenderInstructionReference(this HtmlHelper html, GivenAnswer answer)
		{
			var url = new UrlHelper(html.ViewContext.RequestContext);
			var writer = html.ViewContext.Writer;

			var question = answer.Result.Briefing.GetQuestionsForAnswers(new[] { answer }).FirstOrDefault();
			// Nothing is written when no question matches the answer.
			if (question == null)
			{
				return;
			}

			if (question.InstructionItemNumbers != null && question.InstructionItemNumbers.Any())
			{
				var sep = false;
				foreach (var instructionItemNumber in question.InstructionItemNumbers)
				{
					// The flag puts the comma only between links, e.g. items 3 and 5 give link 3,
					// comma, link 5.
					if (sep)
					{
						writer.Write("<span>,&nbsp;</span>");
					}
					writer.Write("<a href=\"/!/instructions/{0}/${1}\" title=\"{1}\"><img src=\"{2}\"/></a>", html.AttributeEncode(question.InstructionCode), html.AttributeEncode(instructionItemNumber), html.AttributeEncode(url.Content("~/Content/Images/briefing-answer-help.png")));
					sep = true;
				}
			}
			else
			{
				// Without item numbers, a single link points at the instruction as a whole.
				writer.Write("<a href=\"/!/instructions/{0}\"><img src=\"{1}\"/></a>", html.AttributeEncode(question.InstructionCode), html.AttributeEncode(url.Content("~/Content/Images/briefing-answer-help.png")));
			}

			writer.Write("<div class=\"briefing-answer-instruction-code\">{0}</div>", html.Encode(question.InstructionCode));
		}
	}
}
