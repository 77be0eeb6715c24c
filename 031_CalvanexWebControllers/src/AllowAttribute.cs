/*
 * Abstract action filter that runs a subclass's IsAllowed check before the action. When the check
 * fails, it either redirects to RedirectTo or throws an HttpException built by MakeException from
 * the constructor's error code and Message. Subclasses may override MakeException to throw a more
 * specific HttpException type. Actions marked with IgnoreAllowAttribute skip the check entirely.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public abstract class AllowAttribute : ActionFilterAttribute
    {
        protected readonly int _errorCode;
        public string RedirectTo { get; set; }
        public string Message { get; set; }

        public abstract bool IsAllowed(ActionExecutingContext filterContext);

        protected AllowAttribute(int errorCode)
        {
            _errorCode = errorCode;
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Only an IgnoreAllowAttribute declared on the action method itself is looked up here.
            if (filterContext.ActionDescriptor.IsDefined(typeof(IgnoreAllowAttribute), false))
            {
                return;
            }

            if (!IsAllowed(filterContext))
            {
                // A blank RedirectTo turns the denial into an exception, so the status code in
                // _errorCode reaches the client instead of a redirect.
                if (string.IsNullOrWhiteSpace(RedirectTo))
                {
                    throw MakeException();
                }

                filterContext.Result = new RedirectResult(RedirectTo);
            }
        }

        protected virtual HttpException MakeException()
        {
            return new HttpException(_errorCode, Message);
        }
    }
}
