/*
 * Turns matching exceptions from AJAX requests into a JSON response. Two public converter
 * delegates pick the body and status code, falling back to the static defaults when null.
 * AllowMultiple lets several filters with different ExceptionType values sit on one target; once
 * one marks the exception handled, the others return early.
 */
using System;
using System.Net;
using System.Web;
using System.Web.Mvc;

using JALNOTIX.Core;
using JALNOTIX.Core.Web.Mvc;

namespace Calvanex.Core.Web
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public class HandleAjaxErrorAttribute : FilterAttribute, IExceptionFilter
    {
        public static object DefaultExceptionToDataConverter(Exception exception)
        {
            return exception == null
                       ? null
                       : exception.Message;
        }

        /// <summary>
        /// HttpException reports the code of an inner HttpException and 500 for most other
        /// exceptions. A null exception gives 200.
        /// </summary>
        public static int DefaultExceptionToStatusCodeConverter(Exception exception)
        {
            return exception == null
                       ? (int) HttpStatusCode.OK
                       : new HttpException(null, exception).GetHttpCode();
        }

        public Type ExceptionType
        {
            get;
            set;
        }

        public Func<Exception, object> ExceptionToDataConverter;
        public Func<Exception, int> ExceptionToStatusCodeConverter;

        public void OnException(ExceptionContext filterContext)
        {
            if (filterContext == null)
                throw new ArgumentNullException("filterContext");
            if (filterContext.ExceptionHandled || !filterContext.HttpContext.Request.IsAjaxRequest())
                return;
            var exception = filterContext.Exception;
            if (!ExceptionType.IsInstanceOfType(exception))
                return;
            var data = ExceptionToDataConverter ?? DefaultExceptionToDataConverter;
            var statusCode = ExceptionToStatusCodeConverter ?? DefaultExceptionToStatusCodeConverter;
            filterContext.Result = new ServiceStackJsonResult()
                                       {
                                           Data = data(exception)
                                       };
            filterContext.ExceptionHandled = true;
            // Clearing drops any output already written, and skipping IIS custom errors keeps the
            // server from replacing the JSON with its own error page. Example:
            // InvalidOperationException("Bad id") gives the body "Bad id" with status 500.
            filterContext.HttpContext.Response.Clear();
            filterContext.HttpContext.Response.StatusCode = statusCode(exception);
            filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;
        }
    }
}
