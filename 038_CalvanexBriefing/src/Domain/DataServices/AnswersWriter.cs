/*
 * Turns submitted answer strings into HTML for display, according to the answer type. Single and
 * handwritten answers pass through unchanged. Multiple and sorted answers become list items, and
 * matched pairs become table rows. An unknown type yields null.
 */
using System.Linq;
using Calvanex.Courses;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.DataServices
{
	public class AnswersWriter : IAnswersWriter
	{
		public string[] Write(string[] content, CourseAnswerType type)
		{
			switch (type)
			{
				case CourseAnswerType.Single:
				case CourseAnswerType.HandWritten:
					return content;
				case CourseAnswerType.Multiple:
				case CourseAnswerType.Sorted:
					// The first item also opens the list and the last item closes it, so a
					// one-element array carries both tags. An empty array yields an empty array.
					return content.Select((e, i) => string.Format("{2}<li>{0}</li>{3}", 
						e, 
						e, 
						i == 0 ? "<ul>" : "", 
						i == content.Length - 1 ? "</ul>" : "")).ToArray();
				case CourseAnswerType.Matched:
					// Each element must hold two non-empty parts around "*###*". Otherwise
					// indexing [1] throws. A hidden paragraph separates the two cells of each row.
					return content.Select((e, i) => string.Format("{3}<tr><td style =\"border: 1px solid black;\">{0}</td>{1}<td style=\"border: 1px solid black;\">{2}</td></tr>{4}", 
						e.Split(new[] { "*###*" }, System.StringSplitOptions.RemoveEmptyEntries)[0],
						"<p style=\"display: none;\">MATCHED PARTS SEPARATOR</p>",
						e.Split(new[] { "*###*" }, System.StringSplitOptions.RemoveEmptyEntries)[1], 
						i == 0 ? "<table><tbody>" : "", 
						i == content.Length - 1 ? "</tbody></table>" : "")).ToArray();
				default:
					return null;
			}
		}
	}
}
