/*
 * Action filter that stops any request not coming from a loopback address before the action runs.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Net;

namespace Calvanex.Stat;

public class AllowOnlyLocalRequestsAttribute : Attribute, IActionFilter
{
    public void OnActionExecuted(ActionExecutedContext context)
    {
    }

    public void OnActionExecuting(ActionExecutingContext context)
    {
        if (!IPAddress.IsLoopback(context.HttpContext.Connection.RemoteIpAddress))
        {
            // Setting Result skips the action and answers with status 406.
            context.Result = new StatusCodeResult(406);
        }
    }
}
