/*
 * Handles every exception from AJAX requests, whatever its type, by writing a JSON object that
 * holds the exception message.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Core.Web
{
    public class HandleAjaxErrorJsonAttribute : FilterAttribute, IExceptionFilter
    {
        public void OnException(ExceptionContext filterContext)
        {
            if (filterContext == null)
                throw new ArgumentNullException("filterContext");

            // если не ajax, скипаем
            if (filterContext.ExceptionHandled || !filterContext.HttpContext.Request.IsAjaxRequest())
                return;

            var exception = filterContext.Exception;

            var result = new JsonResult
            {
                ContentType = "application/json",
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new ResultT<string>(exception.Message)
            };

            filterContext.ExceptionHandled = true;
            // The result is executed here instead of being assigned to filterContext.Result, so
            // the response is written at once. AllowGet keeps JsonResult from rejecting GET
            // requests, and Success stays false.
            result.ExecuteResult(filterContext);
        }
    }

    public class ResultT<T>
    {
        public ResultT(T data)
        {
            this.Data = data;
        }

        public T Data { get; set; }
        public bool Success { get; set; }
    }
}
