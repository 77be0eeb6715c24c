/*
 * Exception filter for requests whose form posts X-Requested-With as "IFrame". It marks the
 * exception handled, tells IIS to skip its custom error pages, and returns a 500 whose text is the
 * exception message. All other requests fall back to standard HandleErrorAttribute behaviour.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.I18N;
using Calvanex.Core.Mvc.Security;

namespace Calvanex.Web.Controllers.Security
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public class HandleIFrameErrorAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            if (filterContext.HttpContext.Request.Form["X-Requested-With"] == "IFrame")
            {
                filterContext.ExceptionHandled = true;
                // Without this, IIS could replace the 500 body with its own error page and lose
                // the message text.
                filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;
                filterContext.Result = new StatusCodeResultWithText(500, filterContext.Exception.Message);
                return;
            }

            base.OnException(filterContext);
        }
    }
}
