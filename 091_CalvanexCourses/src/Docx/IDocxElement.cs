/*
 * A Word document element that renders as HTML, either whole or as opening tag, contents and
 * closing tag.
 */
using DocumentFormat.OpenXml;
using PWord = DocumentFormat.OpenXml.Wordprocessing;

namespace Calvanex.Courses.Docx {
	public interface IDocxElement {
		string ToHtml();
		string GetOpeningTagHtml();
		string GetClosingTagHtml();
		string GetContentsHtml();
	}
}
