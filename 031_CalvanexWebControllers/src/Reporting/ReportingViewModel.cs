/*
 * Base view model for report pages: report type, selected report id and template dropdown options.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Calvanex.Reporting;

namespace Calvanex.Web.Controllers.Reporting
{
	public class ReportingViewModel
	{
		public ReportType Type { get; set; }
		public int ReportId { get; set; }
		public IEnumerable<SelectListItem> ReportTemplates { get; set; }
	}
}
