/*
 * Adds no-cache response headers before a marked controller or action runs, so browsers and
 * proxies neither store nor reuse the response.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers.Security
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public class HttpNoCacheAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            filterContext.HttpContext.Response.AppendHeader("Cache-Control", "no-cache, no-store, must-revalidate");
            filterContext.HttpContext.Response.AppendHeader("Pragma", "no-cache");
            filterContext.HttpContext.Response.AppendHeader("Expires", "0");
        }
    }
}
