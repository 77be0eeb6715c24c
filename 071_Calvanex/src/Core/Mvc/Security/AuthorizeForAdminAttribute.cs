/*
 * Authorization attribute that answers unauthorized requests with a redirect to the route named
 * "AuthAdmin" instead of the base 401 result. The requested raw URL, query string included, goes
 * along as ReturnUrl.
 */
using System.Web.Mvc;
using System.Web.Routing;
using System.Web;

namespace Calvanex.Core.Mvc.Security
{
	public class AuthorizeForAdminAttribute : AuthorizeAttribute
	{
		protected override void HandleUnauthorizedRequest(System.Web.Mvc.AuthorizationContext filterContext)
		{
			var redirectUrl = filterContext.RequestContext.HttpContext.Request.RawUrl;
			var redirectTargetDictionary = new RouteValueDictionary();
			redirectTargetDictionary.Add("ReturnUrl", redirectUrl);
			filterContext.Result = new RedirectToRouteResult("AuthAdmin", redirectTargetDictionary);
		}
	}
}
