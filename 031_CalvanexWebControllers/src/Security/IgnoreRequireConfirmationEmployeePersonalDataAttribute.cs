/*
 * Marker with no behaviour; RequireConfirmationEmployeePersonalDataAttribute skips actions
 * carrying it.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers.Security
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
	public class IgnoreRequireConfirmationEmployeePersonalDataAttribute : ActionFilterAttribute
	{
	}
}
