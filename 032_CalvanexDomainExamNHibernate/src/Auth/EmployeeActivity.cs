/*
 * Tracks in process memory whether each employee is in an exam or in exam preparation, so the two
 * cannot run at once. Acquire claims a state and throws
 * CantExamAndPreparationSimultaneouslyException when a different non-empty state is held. Release
 * sets the employee back to None. Briefing integrations skip tracking. SCORM integrations skip the
 * local dictionary and instead post Acquire or Release with the employee login to the
 * user-activity endpoint. The profile-aware Acquire overload reads exam settings first and may
 * release a stale state before calling the basic Acquire.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Web;
using Calvanex.Core;
using Calvanex.Core.Web;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Web.Controllers.Exceptions;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Auth 
{
    public static class EmployeeActivity
    {
        /// <summary>
        /// Keyed by employee id and shared by every request in the process, so the state is lost
        /// when the process restarts.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, EmployeeState> _employeeStates;

        static EmployeeActivity() 
        {
            // The capacity is only the initial size; the dictionary grows past 1000 entries as
            // needed.
            _employeeStates = new ConcurrentDictionary<Guid, EmployeeState>(concurrencyLevel: 4 * Environment.ProcessorCount, capacity: 1000);
        }

        public static void Acquire(IEmployeeIdentity identity, EmployeeActivityScope scope, string locale, HttpContextBase httpContext) 
        {
            if (identity.IsBriefingIntegration) return; // Экзамены для брифингов не синхронизируются ни с какой другой частью

            if (identity.IsScormIntegration)
            {
                if (!AcquireLms(identity)) FormatAndThrowExceptionStringOnSimultaneousAction(EmployeeState.Exam, locale, identity.IsScormIntegration);
                return;
            }

            // An unknown scope maps to None, which a later Acquire can replace without conflict.
            var state = ToState(scope);

            // A new employee id is added with the requested state, and an existing None or
            // identical state is replaced. Any other held state throws inside the update delegate,
            // so the exception leaves AddOrUpdate and the stored value stays unchanged. Example:
            // Preparation is held and Exam is requested, so the call throws with the preparation
            // message.
            _employeeStates.AddOrUpdate(identity.EmployeeId, state, (id, currentState) =>
            {
                if (currentState == EmployeeState.None || currentState == state)
                {
                    return state;
                }
                else
                {
                    FormatAndThrowExceptionStringOnSimultaneousAction(currentState, locale, identity.IsScormIntegration);
                }
                return EmployeeState.None;
            });
        }

        public static void Acquire(IEmployeeIdentity identity, EmployeeActivityScope scope, int lmsProfileId, string locale, HttpContextBase httpContext)
        {
            if (identity.IsBriefingIntegration)
            {
                return; // Экзамены для брифингов не синхронизируются ни с какой другой частью
            }

            // A missing or inactive employee is not tracked at all.
            var employee = Repository.Of<Employee, Guid>()
                .FirstOrDefault(e => e.Id == identity.EmployeeId && e.IsActive);
            if (employee == null)
            {
                return;
            }

            // Candidate profiles come from both the group and the employee, merged by Union, and
            // keep only those with saved exam settings. An lmsProfileId of 0 accepts any profile.
            // Example: with id 0, profiles "B" and "A" both qualify, and ordering by Name lets "A"
            // decide.
            var lmsProfile = employee.Group.Profiles.Union(employee.Profiles)
                .Where(e => (e.ExamSettings != null && e.ExamSettings.Id != 0) && (lmsProfileId == 0 || e.Id == lmsProfileId))
                .OrderBy(p => p.Name)
                .ToList();

            // Falls back to the group's own exam settings when no profile qualifies.
            var allowSimultaneousExamAndPreparation = lmsProfile.Any() ?
                lmsProfile.First().ExamSettings.IsSimultaneousExamAndPreparationAllowed :
                employee.Group.ExamSettings.IsSimultaneousExamAndPreparationAllowed;

            if (allowSimultaneousExamAndPreparation)
            {
                return;
            }

            // Clears an opposite state the employee may no longer hold, so the Acquire below does
            // not throw on it.
            if (IsNeed2Release(employee, scope))
            {
                Release(identity, httpContext.Response);
            }

            Acquire(identity, scope, locale, httpContext);
        }


        public static void Release(IEmployeeIdentity identity, HttpResponseBase response) 
        {
            if (identity.IsBriefingIntegration)
            {
                return; // Экзамены для брифингов не синхронизируются ни с какой другой частью
            }
            if (identity.IsScormIntegration)
            {
                ReleaseLms(identity);
                return;
            }

            // Stores None instead of removing the entry. IsNeed2Release then finds None and
            // returns false, and the next Acquire replaces it freely.
            _employeeStates.AddOrUpdate(identity.EmployeeId, EmployeeState.None, (id, _) => EmployeeState.None);
        }

        private static bool AcquireLms(IEmployeeIdentity identity)
        {
            return ChangeLmsEmployeeActivity(identity, "Acquire");
        }

        private static bool ReleaseLms(IEmployeeIdentity identity)
        {
            return ChangeLmsEmployeeActivity(identity, "Release");
        }

        /// <summary>
        /// Returns true only when the employee holds the opposite state and is no longer allowed
        /// it. Example: state Preparation, scope Exam and BlockExamPreparation true give true. No
        /// entry, or any other combination, gives false.
        /// </summary>
        private static bool IsNeed2Release(Employee employee, EmployeeActivityScope scope)
        {
            if (!_employeeStates.TryGetValue(employee.Id, out var state))
                return false;

            if (scope == EmployeeActivityScope.Exam && state == EmployeeState.Preparation)
            {
                if (!employee.Group.AllowExamPreparation || employee.BlockExamPreparation)
                {
                    return true;
                }

            }
            if (scope == EmployeeActivityScope.Prepare && state == EmployeeState.Exam)
            {
                if (!employee.Group.AllowExam || employee.BlockExam)
                {
                    return true;
                }
            }

            return false;
        }

        private static bool ChangeLmsEmployeeActivity(IEmployeeIdentity identity, string action)
        {
            // An empty login sends no request and counts as success.
            if (string.IsNullOrWhiteSpace(identity.EmployeeLogin)) return true;

            var request = new ActivityRequest
            {
                Login = identity.EmployeeLogin,
                Action = action
            };
            var response = CalvanexHttpRequest.PostJson<ActivityRequest, ActivityResponse>(CalvanexPaths.CalvanexExamChangeUserActivityUri, request);

            // A null response counts as success; otherwise the endpoint's Result decides, and
            // false makes AcquireLms fail.
            return response == null || response.Result;
        }
        
        private static EmployeeState ToState(EmployeeActivityScope scope){
            switch (scope) 
            {
                case EmployeeActivityScope.Exam: return EmployeeState.Exam;
                case EmployeeActivityScope.Prepare: return EmployeeState.Preparation;
                default: return EmployeeState.None;
            }
        }

        /// <summary>
        /// Always throws. Preparation and Exam produce the localized conflict exception with an
        /// image path for the exit instructions, and None produces ArgumentException. Only exactly
        /// "en-US" selects the English images, and locale must not be null.
        /// </summary>
        private static void FormatAndThrowExceptionStringOnSimultaneousAction(EmployeeState currentState, string locale, bool isScormIntegration)
        {
            var currentCase = "";
            var exitCase = "";
            var pictureName = "";

            switch(currentState)
            {
                case EmployeeState.Preparation:
                    currentCase = Calvanex.I18N.Calvanex.Auth.PreparationCase;
                    exitCase = Calvanex.I18N.Calvanex.Auth.ExitPreparationCase;
                    pictureName = locale.Equals("en-US") ? "exitPrepareEn.svg" : "exitPrepareRu.svg";
                    break;
                case EmployeeState.Exam:
                    currentCase = Calvanex.I18N.Calvanex.Auth.ExamCase;
                    exitCase = Calvanex.I18N.Calvanex.Auth.ExitExamCase;
                    pictureName = locale.Equals("en-US") ? "exitExamEn.svg" : "exitExamRu.svg";
                    break;
                default:
                    //Не ожидалось что эта функция будет вызвана, когда состояние у текущего состояния EmployeeState.None
                    throw new ArgumentException("currentState is in inconsistent state! currentState: " + currentState.ToString());
            }

            throw new CantExamAndPreparationSimultaneouslyException(
                    string.Format(Calvanex.I18N.Calvanex.Auth.CantExamAndPreparationSimultaneously, currentCase, exitCase),
                    string.Format("~/Content/Images/{0}", pictureName),
                    isScormIntegration);
        }

        #region Helper classes

        private enum EmployeeState 
        {
            None,
            Preparation,
            Exam
        }

        private class ActivityRequest
        {
            public string Login { get; set; }
            public string Action { get; set; }
        }

        private class ActivityResponse
        {
            public bool Result { get; set; }
        }

        #endregion
    }
}
