/*
 * Model for the in-place template picker, plus element id and manage right.
 */
namespace Calvanex.Web.Controllers.Reporting
{
	public class InPlaceViewModel : ReportingViewModel
	{
		public string Id { get; set; }
		public bool AllowManage { get; set; }
	}
}
