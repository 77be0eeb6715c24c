/*
 * Authorization filter for AJAX requests, meaning those whose X-Requested-With header is
 * XMLHttpRequest. If the user is not authenticated, it sets a result with status 500 and a
 * localised message, which stops the action. Other requests pass untouched.
 */
using System;
using System.Web.Mvc;
using Calvanex.I18N.Core;

namespace Calvanex.Core.Mvc.Security
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public class ErrorOnUnauthorizedAjaxRequestAttribute : ActionFilterAttribute, IAuthorizationFilter
	{

		public void OnAuthorization(AuthorizationContext filterContext)
		{

			bool isAjaxRequest = filterContext.HttpContext.Request.Headers["X-Requested-With"] == "XMLHttpRequest";
			if (!isAjaxRequest) return;

			if (!filterContext.HttpContext.User.Identity.IsAuthenticated)
			{
				filterContext.Result = new StatusCodeResultWithText(500, Messages.UnauthorizedAjax);
			}
		}
	}

}
