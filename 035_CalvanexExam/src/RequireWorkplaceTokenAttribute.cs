/*
 * Action filter that makes sure each browser has a WorkplaceToken cookie holding a GUID, issuing a
 * new one when it is missing or unparsable.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Calvanex.Exam
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class RequireWorkplaceTokenAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var workplaceTokenStr = filterContext.HttpContext.Request.Cookies["WorkplaceToken"];

            // A valid token leaves the response untouched.
            if (workplaceTokenStr != null && Guid.TryParse(workplaceTokenStr, out _))
            {
                return;
            }

            // The filter never sets a result, so the action still runs. The new cookie reaches the
            // browser only with this response, and SameSite None is used only over HTTPS because
            // it requires Secure.
            filterContext.HttpContext.Response.Cookies.Append("WorkplaceToken", Guid.NewGuid().ToString(), new CookieOptions
            {
                Expires = DateTime.Now.AddYears(500),
                HttpOnly = true,
                Secure = filterContext.HttpContext.Request.IsHttps,
                SameSite = filterContext.HttpContext.Request.IsHttps ? SameSiteMode.None : SameSiteMode.Unspecified
            });
        }
    }
}
