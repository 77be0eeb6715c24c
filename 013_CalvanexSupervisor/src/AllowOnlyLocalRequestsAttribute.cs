/*
 * Action filter that stops the action before it runs by setting a 406 result whenever the caller's
 * remote address is not a loopback address.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Net;

namespace Calvanex.Supervisor
{
    public class AllowOnlyLocalRequestsAttribute : Attribute, IActionFilter
    {
        public void OnActionExecuted(ActionExecutedContext context)
        {
        }

        public void OnActionExecuting(ActionExecutingContext context)
        {
            if (IPAddress.IsLoopback(context.HttpContext.Connection.RemoteIpAddress) == false)
            {
                context.Result = new StatusCodeResult(406);
            }
        }
    }
}
