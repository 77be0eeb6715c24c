/*
 * Turns any action exception into an HTTP 200 JavaScript result that calls showMessageBox with a
 * localized error title and the exception message. The message is JSON-serialized, so quotes and
 * line breaks become a valid JavaScript string literal.
 */
using System;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace Calvanex.Web.Controllers.Security
{
    public class JsonpHandleErrorAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            // A context with no exception is also rejected, and the thrown exception names
            // filterContext.
            if (filterContext == null || filterContext.Exception == null)
            {
                throw new ArgumentNullException("filterContext");
            }

            // 200 keeps the script result from being treated as a failed response by the client.
            filterContext.HttpContext.Response.StatusCode = 200;
            var serializer = new JavaScriptSerializer();
            var message = serializer.Serialize(filterContext.Exception.Message);

            filterContext.Result = new JavaScriptResult
            {
                Script = string.Format("showMessageBox(\"{0}\", {1});", Calvanex.I18N.Calvanex.WebControllers.Error, message)
            };

            filterContext.ExceptionHandled = true;
        }
    }
}
