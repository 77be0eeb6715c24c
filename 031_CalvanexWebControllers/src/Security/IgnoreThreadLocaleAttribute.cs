/*
 * Marker with no behaviour; ThreadLocaleAttribute leaves the culture untouched on actions carrying
 * it.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers.Security
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
	public class IgnoreThreadLocaleAttribute : ActionFilterAttribute
	{
	}
}
