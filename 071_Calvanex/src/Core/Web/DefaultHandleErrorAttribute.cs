/*
 * Logs the HTTP method, URL and exception through the application logger, then leaves all error
 * handling to the standard HandleErrorAttribute behaviour.
 */
using System;
using System.Web.Mvc;
using JALNOTIX.Core;

namespace Calvanex.Core.Web
{
    public class DefaultHandleErrorAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            var request = filterContext.HttpContext.Request;
            CalvanexApplication.Logger.ErrorFormat("Error. {0} {1};\n{2}", request.HttpMethod, request.Url, filterContext.Exception);
            base.OnException(filterContext);
        }
    }
}
