/*
 * Sends the internship log as a downloadable XML attachment from an MVC action, handing the
 * content to one generator shared by all requests.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Journal
{
	public class InternshipLogResult : ActionResult
	{
		/// <summary>
		/// Shared by every instance, so its stylesheet is loaded once, on the first generated log.
		/// </summary>
		private static InternshipLogGenerator _generator;

		static InternshipLogResult()
		{
			_generator = new InternshipLogGenerator();
		}

		private readonly IEnumerable<Internship> _internships;

		private readonly DateTime _date;

		private readonly string _department;

		public InternshipLogResult(IEnumerable<Internship> internships, DateTime date, string department)
		{
			_internships = internships;
			_date = date;
			_department = department;
		}

		public override void ExecuteResult(ControllerContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			HttpResponseBase response = context.HttpContext.Response;
			response.ContentType = "application/octet-stream";
			// The file name carries today's date, not the log date passed in.
			response.AddHeader("Content-Disposition", string.Format("attachment; filename=\"internship-log-{0}.xml\"", DateTime.Today.ToShortDateString()));
			response.ContentEncoding = Encoding.UTF8;

			// Headers are set first, so if the generator writes nothing the client still gets an
			// empty attachment.
			_generator.GenerateToStream(_internships, _date, _department, response.OutputStream);
		}
	}
}
