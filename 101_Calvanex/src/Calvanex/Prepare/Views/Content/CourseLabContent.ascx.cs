/*
 * Writes a fixed full-height block with an empty iframe and a link with id pdfLink, whose text is
 * the localized OpenDocument string; no model value is read.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels;
using PrepareResources = Calvanex.I18N.Calvanex.Prepare;

namespace Calvanex.Prepare.Views.Content
{
	public class CourseLabContentUserControl : CalvanexViewUserControl<ContentShowDocsViewModel>
	{
		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div id=\"course-lab-content\" class=\"full-height\">\n    <iframe></iframe>\n    <a id=\"pdfLink\">");
			writer.Write(PrepareResources.OpenDocument);
			writer.Write("</a>\n</div>\n");
		}
	}
}
