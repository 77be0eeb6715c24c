/*
 * Data for a template list: reports of one type and whether the user may manage them.
 */
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using Calvanex.Reporting;
using Calvanex.Reporting.Entities;

namespace Calvanex.Web.Controllers.Reporting
{
	public class TemplatesListViewModel
	{
		public bool AllowManage { get; set; }
		public ReportType Type { get; set; }
		public IEnumerable<Report> Reports { get; set; }
	}
}
