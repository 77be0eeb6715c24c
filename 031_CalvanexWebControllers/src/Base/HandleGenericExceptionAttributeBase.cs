/*
 * Base exception filter: a subclass names one exception type, and OnException searches the
 * exception and its InnerException chain for that exact type. On a match the exception is marked
 * handled and IIS custom error pages are bypassed. AJAX requests then get a 500 result carrying
 * the exception message. Other requests get a CalvanexHttpException with ReturnCodes.CommonError
 * thrown in its place. With no match the filter leaves the context unchanged.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Calvanex.Core.Mvc.Security;
using Calvanex.Exceptions;
using Calvanex.Web.Controllers.Security;
using JALNOTIX.Core.Web.Mvc;

namespace Calvanex.Web.Controllers.Base
{
    public abstract class HandleGenericExceptionAttributeBase : System.Web.Mvc.HandleErrorAttribute
    {
        protected abstract Type GetTypeOfException();
        
        public override void OnException(ExceptionContext filterContext)
        {
            var exception = filterContext.Exception;
            for (; exception != null; exception = exception.InnerException)
            {
                // The comparison is by exact runtime type, so subclasses of the configured type do
                // not match. The loop stops at the first match, counting outward from the top
                // exception.
                if (exception.GetType() == GetTypeOfException())
                {
                    break;
                }
            }

            if (exception != null)
            {
                filterContext.ExceptionHandled = true;
                // Without this, IIS could replace the 500 response body with its own error page.
                filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;
                
                // The X-Requested-With header with value XMLHttpRequest is how AJAX callers are
                // told apart here.
                if (filterContext.HttpContext.Request.Headers["X-Requested-With"] == "XMLHttpRequest")
                {
                    filterContext.Result = new StatusCodeResultWithText(500, exception.Message);
                }
                else
                {
                    // The message comes from the matched exception, which may be an inner one, not
                    // from the top-level exception.
                    throw new CalvanexHttpException(ReturnCodes.CommonError, exception.Message);
                }
            }
        }
    }
}
