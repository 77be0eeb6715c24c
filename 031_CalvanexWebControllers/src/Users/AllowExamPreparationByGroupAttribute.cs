/*
 * Exam-preparation rule for AllowByGroupAttribute. It checks the action's opt-out marker, then the
 * group's AllowExamPreparation flag, then the employee's BlockExamPreparation flag. Unlike the
 * exam rule, registration type and access type play no part. The group message is formatted with
 * the group name, and the employee-block message is a fixed localized text.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Security;
using Calvanex.Core;
using Calvanex.Domain;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Configuration;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Web.Controllers.Security;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.LearningCenter.DataServices;
using Calvanex.I18N;

namespace Calvanex.Web.Controllers.Users
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public class AllowExamPreparationByGroupAttribute : AllowByGroupAttribute
    {
        protected override (bool, string) IsAllowed(Employee employee, Group group, CalvanexConfiguration config, ActionExecutingContext filterContext)
        {
            if (filterContext.ActionDescriptor.IsDefined(typeof(IgnoreAllowExamPreparationByGroupAttribute), false))
            {
                return (true, string.Empty);
            }

            if (!group.AllowExamPreparation)
            {
                return (false, string.Format(Calvanex.I18N.Calvanex.Auth.GroupIsDisabledForExamOrPreparation, group.Name));
            }

            // A null employee, as with the default-group fallback, skips the personal block and is
            // allowed once the group flag passes.
            if (employee != null && employee.BlockExamPreparation)
            {
                return (false, Calvanex.I18N.Calvanex.Employee.BlockExamOrPreparationException);
            }

            return (true, string.Empty);
        }
    }
}
