/*
 * Base for group-based permission checks. It loads the current employee and their group inside the
 * controller's unit of work, or uses the configured default group for unknown identities and
 * employees without a group. It then asks the subclass's IsAllowed overload with employee, group,
 * config and context. Denials use status 418, replace Message with the subclass's text, and are
 * thrown as GroupIsDisabledForExamOrPreparationException. Any denial, whether thrown or a
 * redirect, logs the employee out.
 */
using System;
using System.Web;
using System.Web.Mvc;

using Calvanex.Core;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.Exam.NHibernate.Repositories;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Web.Controllers.Security;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Domain.LearningCenter.DataServices;
using Calvanex.Web.Controllers.Base;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.Exam.NHibernate;

namespace Calvanex.Web.Controllers.Users
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public abstract class AllowByGroupAttribute : AllowAttribute
    {
        /// <summary>
        /// Returns the decision and the message to show when it is false; employee may be null here
        /// when the default group was substituted.
        /// </summary>
        protected abstract (bool, string) IsAllowed(
            Employee employee,
            Group group,
            CalvanexConfiguration config,
            ActionExecutingContext filterContext
        );
        
        /// <summary>
        /// 418 is the status code MakeException uses when no RedirectTo is set.
        /// </summary>
        protected AllowByGroupAttribute() : base(418)
        {
            Message = Calvanex.I18N.Core.Messages.DisallowedByConfigSettings;
        }

        public override bool IsAllowed(ActionExecutingContext filterContext)
        {
            // The unit of work covers both repository lookups and the subclass check.
            using (var unitOfWork = (filterContext.Controller as PController)?.UnitOfWork.Create())
            {
                var config = Calvanex.Configuration.Config.Get<CalvanexConfiguration>();
                var employeeIdentity = filterContext.HttpContext.User.FetchEmployeeIdentity();
                Group group = null;
                Employee employee = null;
                if (!(employeeIdentity is UnknownEmployeeIdentity))
                {
                    employee = Repository.Of<Employee, Guid>().GetById(employeeIdentity.EmployeeId);
                    group = employee?.Group;
                }

                // Under the default predicate, registration type Int lets unknown or groupless
                // users through with no group check at all.
                if (employeeIdentity is UnknownEmployeeIdentity || group == null)
                {
                    if (IsValidToPreventDefaultGroupAccessPolicyCheck(config))
                    {
                        return true;
                    }
                    
                    // The configured DefaultGroup id stands in for the missing group, with
                    // employee still null for unknown identities.
                    group = Repository.Of<Group>().GetById(config.DefaultGroup);
                }

                var (isAllowed, message) = IsAllowed(employee, group, config, filterContext);

                if (!isAllowed)
                {
                    // On success, Message keeps its previous value.
                    Message = message;
                }

                return isAllowed;
            }
        }

        protected override HttpException MakeException()
        {
            return new GroupIsDisabledForExamOrPreparationException(_errorCode, Message);
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Logout happens before rethrowing so a denied employee is signed out even though the
            // exception propagates.
            try
            {
                base.OnActionExecuting(filterContext);
            }
            catch
            {
                EmployeeAuthorization.Logout(filterContext.HttpContext);

                throw;
            }

            // A set Result here means the base filter chose the redirect path.
            if (filterContext.Result != null)
            {
                EmployeeAuthorization.Logout(filterContext.HttpContext);
            }
        }

        /// <summary>
        /// Subclasses override this to change when the default-group fallback is skipped.
        /// </summary>
        protected virtual bool IsValidToPreventDefaultGroupAccessPolicyCheck(CalvanexConfiguration configuration)
            => configuration.RegistrationType == RegistrationType.Int;
    }
}
