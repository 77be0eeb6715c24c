/*
 * Action filter for classes or methods that asks MobileSubscriptionHelper.HasSubscription() before
 * the action runs. When that returns false, it sets a redirect to Splash/Index in the root area.
 * Setting filterContext.Result here makes MVC skip the action.
 */
using System;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Web.Controllers.Helpers;

namespace Calvanex.Web.Controllers.Activation
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class MobileSubscriptionAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (!MobileSubscriptionHelper.HasSubscription())
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new
                {
                    action = "Index",
                    controller = "Splash",
                    area = "",
                }));
            }
        }
    }
}
