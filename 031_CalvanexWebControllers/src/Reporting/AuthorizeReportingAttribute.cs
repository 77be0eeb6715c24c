/*
 * Extends MVC role authorization so reporting actions also admit the role named by the
 * controller's AllowManagePermission, which is merged into Roles on each call; a failed check
 * redirects to the AuthAdmin route.
 */
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Reporting;

namespace Calvanex.Web.Controllers.Reporting
{
	public class AuthorizeReportingAttribute : AuthorizeAttribute
	{
		private readonly object _rolesLock = new object();
		public override void OnAuthorization(AuthorizationContext filterContext)
		{
			// The cast throws if the attribute is applied to a controller not derived from
			// ReportManagerControllerBase.
			var rController = (ReportManagerControllerBase)filterContext.Controller;
			var allowManageRole = rController.AllowManagePermission;
			// The lock keeps concurrent requests on one attribute instance from appending the role
			// twice; e.g. Roles "Admin" with permission "Manage" becomes "Admin,Manage", and a
			// second call leaves it unchanged.
			lock (_rolesLock)
			{
				if (!Roles.Split(',').Any(r => r.Trim() == allowManageRole))
				{
					Roles += (string.IsNullOrWhiteSpace(Roles) ? "" : ",") +
							allowManageRole;
				}
			}
			base.OnAuthorization(filterContext);
		}

		protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
		{
			// Unauthorized requests go to the AuthAdmin route with the original URL as ReturnUrl,
			// which route generation encodes.
			var url = filterContext.RequestContext.HttpContext.Request.RawUrl;
			var values = new RouteValueDictionary { { "ReturnUrl", url } };
			filterContext.Result =
				new RedirectToRouteResult("AuthAdmin",
					values);
		}
	}
}
