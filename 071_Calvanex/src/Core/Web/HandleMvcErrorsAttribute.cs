/*
 * Renders the configured error view, passing the exception and the controller and action names as
 * HandleErrorInfo, and sets the HTTP status from the exception. A constructor flag lets it act
 * even when custom errors are off.
 */
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Core.Web
{
    public class HandleMvcErrorsAttribute : HandleErrorAttribute
    {
        private bool _force;
        
        public HandleMvcErrorsAttribute(bool force = false)
        {
            _force = force;
        }

        public override void OnException(ExceptionContext filterContext)
        {
            if (filterContext == null)
                throw new System.ArgumentNullException("filterContext");
            // && binds tighter than ||, so the filter skips handled exceptions and, unless force
            // is true, requests where custom errors are off.
            if (filterContext.ExceptionHandled || !filterContext.HttpContext.IsCustomErrorEnabled && !_force)
                return;
            System.Exception exception = filterContext.Exception;
            if (!ExceptionType.IsInstanceOfType(exception))
                return;
            string controllerName = (string)filterContext.RouteData.Values["controller"];
            string actionName = (string)filterContext.RouteData.Values["action"];
            HandleErrorInfo info = new HandleErrorInfo(filterContext.Exception, controllerName, actionName);
            filterContext.Result = new ViewResult
            {
                ViewName = View,
                MasterName = Master,
                ViewData = new ViewDataDictionary<HandleErrorInfo>(info),
                TempData = filterContext.Controller.TempData
            };
            filterContext.ExceptionHandled = true;
            filterContext.HttpContext.Response.Clear();
            // A wrapped HttpException keeps its code, for example 404, while most other exceptions
            // give 500. Clearing the response drops partial output before the view renders.
            filterContext.HttpContext.Response.StatusCode = new HttpException(null, exception).GetHttpCode();
            filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;
        }
    }
}
