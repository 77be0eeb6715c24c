/*
 * Exam access rule for AllowByGroupAttribute, checked in order. First the action's opt-out marker,
 * then the group's AllowExam flag, then the employee's BlockExam flag. For registration type Int
 * with a known employee, the exam access type applies next. ByGroups requires the group's id to be
 * among the group ids from GroupService.GetGroupIdsListForAuth. ByStudyFlows requires the employee
 * to share at least one study flow with StudyFlowService.GetStudyFlowsForAuth. Every other
 * combination is allowed.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using Calvanex.Core;
using Calvanex.Configuration;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Domain.LearningCenter.DataServices;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.I18N;

namespace Calvanex.Web.Controllers.Users
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class AllowExamByGroupAttribute : AllowByGroupAttribute
    {
        protected override (bool, string) IsAllowed(Employee employee, Group group, CalvanexConfiguration config, ActionExecutingContext filterContext)
        {
            if (filterContext.ActionDescriptor.IsDefined(typeof(IgnoreAllowExamByGroupAttribute), false))
            {
                return (true, string.Empty);
            }

            // This flag is checked before any employee rule, so it also applies to unknown users
            // placed in the default group.
            if (!group.AllowExam)
            {
                return (false, string.Format(Calvanex.I18N.Calvanex.Auth.GroupIsDisabledForExamOrPreparation, group.Name));
            }

            // Personal blocks apply only when an employee record exists; the default-group
            // fallback has none.
            if (employee != null && employee.BlockExam)
            {
                return (false, Calvanex.I18N.Calvanex.Employee.BlockExamOrPreparationException);
            }

            // Both rules below run only for registration type Int with a known employee; other
            // registration types stop after the flag checks.
            if (config.RegistrationType is RegistrationType.Int && employee != null)
            {
                if (config.ExamAccessType is ExamAccessType.ByGroups)
                {
                    var nativeDBConnectionBasedOnSessionManager = new NativeDbConnectionBasedOnSessionManager();
                    var disconnectedGroupRepository = new DisconnectedGroupRepositoryMassEdit(nativeDBConnectionBasedOnSessionManager);
                    var subordinateGroupIds = new GroupService(
                            Repository.Of<Group>(),
                            disconnectedGroupRepository,
                            Repository.Of<ExamSettings>(),
                            Repository.Of<Profile>()
                        ).GetGroupIdsListForAuth();
                    // Example: auth group ids [3, 7] with group.Id 5 is denied; group.Id 7 is
                    // allowed.
                    if (!subordinateGroupIds.Any(id => id == group.Id))
                    {
                        return (false, string.Format(Calvanex.I18N.Calvanex.Auth.GroupIsDisabledForExamOrPreparation, group.Name));
                    }

                    // Returning here means a ByGroups setup never reaches the study-flow rule.
                    return (true, string.Empty);
                }
                
                if (config.ExamAccessType is ExamAccessType.ByStudyFlows)
                {
                    var studyFlowService =
                        new StudyFlowService(Repository.Of<StudyFlow, Guid>());
                    var studyFlowIds = studyFlowService.GetStudyFlowsForAuth().Select(sf => sf.Id);
                    var employeeStudyFlowIds = employee.StudyFlows.Select(sf => sf.Id);

                    // Example: auth flows {A, B} with employee flows {C} is denied. An employee
                    // with no study flows is always denied under ByStudyFlows.
                    if (!studyFlowIds.Intersect(employeeStudyFlowIds).Any())
                    {
                        return (false, string.Format(Calvanex.I18N.Calvanex.Auth.GroupIsDisabledForExamOrPreparation, group.Name));
                    }
                }
            }

            return (true, string.Empty);
        }
    }
}
