/*
 * Two filters for the WorkplaceToken cookie. SetWorkplaceToken issues a new GUID cookie, valid for
 * 500 years, when the request has none or its value is not a GUID. RequireWorkplaceToken throws
 * CookiesDisabledException when the request carries no such cookie, without checking its value.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Core.Mvc.Security
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public class RequireWorkplaceTokenAttribute : ActionFilterAttribute
	{
		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			var tokenCookie = filterContext.HttpContext.Request.Cookies["WorkplaceToken"];

			if (tokenCookie == null)
				throw new CookiesDisabledException();
		}
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public class SetWorkplaceTokenAttribute : ActionFilterAttribute
	{
		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			Guid g;
			var token = filterContext.HttpContext.Request.Cookies["WorkplaceToken"];
			if (token == null || !Guid.TryParse(token.Value, out g))
			{
				// Only the response gets the cookie, so the request still lacks it for the rest of
				// this request.
				token = new System.Web.HttpCookie("WorkplaceToken", Guid.NewGuid().ToString());
				token.Expires = DateTime.Now.AddYears(500);
				filterContext.HttpContext.Response.Cookies.Add(token);
			}
		}
	}
}
