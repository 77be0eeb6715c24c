/*
 * Authenticates an employee before a marked action, skipping actions that carry
 * AllowAnonymousAttribute. Inside the controller's unit of work, it calls
 * EmployeeAuthorization.Authorize with the employee repository. On success it replaces
 * HttpContext.User with an EmployeePrincipal, so later filters and the action see the employee. On
 * failure, an AJAX request receives a 500 with the UnauthorizedAjax text, and any other request is
 * redirected to /Auth carrying a return URL.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Security.Principal;

using Calvanex.Core.Mvc.Security;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Domain.LearningCenter.DataServices;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Core.Security;
using Calvanex.Core.Web;
using Calvanex.Web.Controllers.Base;

namespace Calvanex.Web.Controllers.Security
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public class EmployeeAuthorizeAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Null when the parameterless constructor is used; the return URL is then taken from the
        /// request instead.
        /// </summary>
        private readonly string _returnUrl;

        public EmployeeAuthorizeAttribute(string returnUrl)
        {
            _returnUrl = returnUrl;
        }

        public EmployeeAuthorizeAttribute()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.ActionDescriptor.IsDefined(typeof(AllowAnonymousAttribute), false))
            {
                return;
            }
            // The unit of work spans the repository lookup inside Authorize; a non-PController
            // yields null and no unit of work is opened here.
            using ((filterContext.Controller as PController)?.UnitOfWork.Create())
            {
                var authResult = EmployeeAuthorization.Authorize(
                    filterContext.HttpContext,
                    Repository.Of<Employee, System.Guid>());

                if (authResult.IsAuthorized)
                {
                    // Assigning the principal here lasts only for the current request.
                    filterContext.HttpContext.User = new EmployeePrincipal(authResult);
                    return;
                }
              
                if (filterContext.HttpContext.Request.Headers["X-Requested-With"] == "XMLHttpRequest")
                {
                    filterContext.Result = new StatusCodeResultWithText(500, Calvanex.I18N.Core.Messages.UnauthorizedAjax);
                    return;
                }

                // The constructor value wins over the request's own return URL whenever it is not
                // null, even when it is empty.
                var url = _returnUrl ?? filterContext.HttpContext.Request.FetchReturnUrl();
                if (!string.IsNullOrWhiteSpace(url))
                {
                    // The URL is encoded to fit in one query value: "/Exam/Start?x=1" becomes
                    // "/Auth?returnUrl=%2fExam%2fStart%3fx%3d1".
                    filterContext.Result = new RedirectResult("/Auth?returnUrl=" + HttpUtility.UrlEncode(url));
                }
            }
        }
    }
}
