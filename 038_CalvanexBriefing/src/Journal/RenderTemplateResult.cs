/*
 * Sends any report generator's output to the browser as a downloadable XML attachment named from a
 * given prefix and today's date.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Briefing.Journal
{
	public class RenderTemplateResult : ActionResult
	{
		private readonly IReportGenerator _reportGenerator;
		private readonly string _outFileName;

		public RenderTemplateResult(IReportGenerator reportGenerator, string outFileName)
		{
			_reportGenerator = reportGenerator;
			_outFileName = outFileName;
		}

		public override void ExecuteResult(ControllerContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			HttpResponseBase response = context.HttpContext.Response;
			response.ContentType = "application/octet-stream";
			// For example, a prefix of journal gives journal-<today's short date>.xml; the date
			// format follows the current culture.
			response.AddHeader("Content-Disposition", string.Format("attachment; filename=\"{0}-{1}.xml\"", _outFileName, DateTime.Today.ToShortDateString()));
			response.ContentEncoding = Encoding.UTF8;

			_reportGenerator.GenerateToStream(response.OutputStream);
		}
	}
}
