/*
 * Binds an action parameter through ReportModelBinder, which reads the template Guid from the
 * request value named GuidParam.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers.Reporting
{
	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
	public class ReportModelAttribute : CustomModelBinderAttribute
	{
		public string GuidParam { get; set; }

		public override IModelBinder GetBinder() => new ReportModelBinder(GuidParam);
	}
}
