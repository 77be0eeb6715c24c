/*
 * Action filter that answers any request whose remote address is not loopback with status 406, so
 * only same-machine callers reach the action.
 */
using System;
using System.Net;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Calvanex.Auth
{
    public class AllowOnlyLocalRequestsAttribute: Attribute, IActionFilter
    {
        public void OnActionExecuted(ActionExecutedContext context)
        {
            
        }

        public void OnActionExecuting(ActionExecutingContext context)
        {
            if (!IPAddress.IsLoopback(context.HttpContext.Connection.RemoteIpAddress))
            {
                // Setting Result here short-circuits the pipeline, so the action method is
                // skipped.
                context.Result = new StatusCodeResult(406);
            }
        }
    }
}
