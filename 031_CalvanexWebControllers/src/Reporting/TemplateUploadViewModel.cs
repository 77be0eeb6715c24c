/*
 * Form model for template upload; the controller copies Template.Name onto the saved report and
 * reads XmlFile's stream.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using Calvanex.Reporting.Entities;
using Calvanex.I18N;

namespace Calvanex.Web.Controllers.Reporting
{
	public class TemplateUploadViewModel
	{
		public Report Template { get; set; }

		/// <summary>
		/// Required marks ModelState invalid when no file is posted.
		/// </summary>
		[Display(ResourceType = typeof(Calvanex.I18N.Calvanex.Reporting), Name = "File")]
		[Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		public HttpPostedFileBase XmlFile { get; set; }
	}
}
