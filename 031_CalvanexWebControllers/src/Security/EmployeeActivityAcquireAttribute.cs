/*
 * Before a marked action runs, it records activity for the current employee under the scope given
 * to the constructor by calling EmployeeActivity.Acquire. That call runs inside a unit of work
 * created from the controller's UnitOfWork when the controller is a PController. Actions marked
 * with IgnoreEmployeeActivityAcquireAttribute and requests without a known employee identity are
 * skipped.
 */
using System;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Security.Principal;

using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Domain.LearningCenter.Entities;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

using Calvanex.Web.Controllers.Base;

namespace Calvanex.Web.Controllers.Security
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public class EmployeeActivityAcquireAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Fixed per attribute usage and passed unchanged to every Acquire call.
        /// </summary>
        private readonly EmployeeActivityScope _scope;

        public EmployeeActivityAcquireAttribute(EmployeeActivityScope scope)
        {
            _scope = scope;
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.ActionDescriptor.IsDefined(typeof(IgnoreEmployeeActivityAcquireAttribute), false))
            {
                return;
            }
            var identity = filterContext.HttpContext.User.FetchEmployeeIdentity();
            if (identity is UnknownEmployeeIdentity)
            {
                return;
            }

            // When the controller is not a PController, the expression is null; using accepts
            // null, so Acquire still runs but without a unit of work opened here.
            using ((filterContext.Controller as PController)?.UnitOfWork.Create())
            {
                // The current thread's culture name, for example "en-US", is passed along with a
                // fixed 0.
                EmployeeActivity.Acquire(identity, _scope, 0, Thread.CurrentThread.CurrentCulture.Name, filterContext.HttpContext);
            }
        }
    }
}
