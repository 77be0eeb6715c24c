/*
 * Writes a progress strip with one marker per answer, then a row of 1-based numbers of the same
 * count, so the n-th number belongs to the n-th marker.
 */
using System.Collections.Generic;
using System.Net.Mime;
using System.Web.Mvc;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.UI
{
	public static class QuestionLineExtensions
	{
		public static void RenderQuestionsLine(this HtmlHelper html, IList<GivenAnswer> answers)
		{
			var writer = html.ViewContext.Writer;

			writer.Write("<div class=\"questions-progress-line\">");
			writer.Write("<div class=\"questions-progress-line-wrapper\">");

			writer.Write("<div class=\"question-results\">");
			foreach (var answer in answers)
			{
				string style = "question-result";
				if (answer.IsAnswered)
				{
					// Unanswered questions keep only the base class; answered ones are marked
					// correct or incorrect.
					style += answer.IsCorrect
						? " question-result-correct"
						: " question-result-incorrect";
				}
				writer.Write("<div class=\"{0}\"></div>", style);
			}
			writer.Write("</div>");

			writer.Write("<div class=\"question-numbers\">");
			// Three answers give the numbers 1, 2 and 3.
			for (var i = 0; i < answers.Count; i++)
			{
				writer.Write("<div class=\"question-number\">{0}</div>", i + 1);
			}
			writer.Write("</div>");

			writer.Write("</div>");
			writer.Write("</div>");
		}
	}
}
