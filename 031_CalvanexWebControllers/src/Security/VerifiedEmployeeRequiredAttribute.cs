/*
 * Signs out an employee who needs verification but is not verified and stops the action by
 * throwing; unknown and integration identities pass through.
 */
using System;
using System.Web.Mvc;
using Calvanex.Core;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.I18N.Core;
using Calvanex.Web.Controllers.Exceptions;

namespace Calvanex.Web.Controllers.Security
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
	public class VerifiedEmployeeRequiredAttribute : ActionFilterAttribute
	{
		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			var empolyeeIdentity = filterContext.HttpContext.User.FetchEmployeeIdentity();
			if (empolyeeIdentity is UnknownEmployeeIdentity)
			{
				return;
			}
			if (empolyeeIdentity.IsIntegration)
			{
				return;
			}

			if (empolyeeIdentity.IsEmployeeVerificationRequired && !empolyeeIdentity.IsVerified)
			{
				// Logout runs before the throw so the session is ended even though the exception
				// stops the pipeline.
				EmployeeAuthorization.Logout(filterContext.HttpContext);
				throw new CantExamAndPreparationSimultaneouslyException(Calvanex.I18N.Calvanex.Employee.VerificationRequired, string.Empty, false);
			}
		}
	}
}
