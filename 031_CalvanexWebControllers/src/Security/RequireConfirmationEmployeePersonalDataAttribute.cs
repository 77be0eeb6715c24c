/*
 * Blocks actions for an employee who must still confirm personal data or consent to its
 * processing. Unknown and integration identities, and actions marked with the ignore attribute,
 * pass through. AJAX requests get a 500 with a message, and other requests are redirected to the
 * personal-data page with an encoded return URL.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Calvanex.Core;
using Calvanex.Core.Mvc.Security;
using Calvanex.Core.Web;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.I18N.Core;

namespace Calvanex.Web.Controllers.Security
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
	public class RequireConfirmationEmployeePersonalDataAttribute : ActionFilterAttribute
	{
		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			// IsDefined looks at the action method only, so marking the controller class does not
			// exempt its actions.
			if (filterContext.ActionDescriptor.IsDefined(typeof(IgnoreRequireConfirmationEmployeePersonalDataAttribute), false))
			{
				return;
			}

			var employee = filterContext.HttpContext.User.FetchEmployeeIdentity();
			if (employee is UnknownEmployeeIdentity || employee.IsIntegration)
			{
				return;
			}

			if ((employee.RequireConfirmationPersonalData && !employee.PersonalDataConfirmed) || (employee.RequireConsentProcessingPersonalData && !employee.ProcessingPersonalDataConsented))
			{
				if (filterContext.HttpContext.Request.Headers["X-Requested-With"] == "XMLHttpRequest")
				{
					filterContext.Result = new StatusCodeResultWithText(500, Messages.RequireConfirmationEmployeePersonalData);
					return;
				}
				var returnUrl = filterContext.HttpContext.Request.FetchReturnUrl();
				// Without a return URL no result is set and the action runs.
				if (!string.IsNullOrWhiteSpace(returnUrl))
				{
					filterContext.Result = new RedirectResult("/UserPersonalData?returnUrl=" + HttpUtility.UrlEncode(returnUrl));
				}
			}
		}
	}
}
