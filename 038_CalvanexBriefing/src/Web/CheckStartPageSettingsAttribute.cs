/*
 * Action filter that keeps the preshift briefing mode cookie in step with the terminal's setting
 * on each request. Unknown terminals lose the cookie. Terminals set to start from preshift
 * briefing get it. For others it is removed, except while the PreshiftBriefing controller itself
 * is handling the request.
 */
using Calvanex.Core.Activation;
using System;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Briefing.Web
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CheckStartPageSettingsAttribute : ActionFilterAttribute
	{
		private const string preshiftBriefingControllerName = "PreshiftBriefing";

		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			var cachedTerminal = TerminalCache.GetCachedTerminal(CurrentHost.BindingKey);
			if (cachedTerminal == null)
			{
				CurrentHost.RemovePreshiftBriefingModeCookie();

				return;
			}
			var controllerName = filterContext.ActionDescriptor?.ControllerDescriptor?.ControllerName;
            if (cachedTerminal.IsStartingFromPreshiftBriefing)
            {
                CurrentHost.SetPreshiftBriefingModeCookie();
            }
            else if (controllerName == null || controllerName != preshiftBriefingControllerName)
            {
                CurrentHost.RemovePreshiftBriefingModeCookie();
            }
        }
	}
}
