/*
 * Tracks, for each employee and across all instances in the process, whether an exam or a
 * preparation is running, so the two cannot overlap unless the employee's settings allow it. Each
 * subclass fixes which state its instances stand for. Acquire records that state and Release
 * resets it to None. On a conflict the optional controller's user cookie is deleted and a
 * localized exception with an exit image is thrown.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N.Calvanex;
using Calvanex.Web.Controllers.Exceptions;
using JALNOTIX.Core.Data;

namespace Calvanex.Web.Controllers.Users
{
    public class EmployeeEditException : Exception
    {
        public EmployeeEditException(string message) : base(message)
        {
        }
    }

    public abstract class EmployeeActivity
    {
        protected enum EmployeeState
        {
            None = 0,
            Preparation = 1,
            Exam = 2
        }

        private readonly EmployeeState _employeeState;
        private readonly UserController _controller;

        /// <summary>
        /// Static and shared by every instance; Release sets entries to None but never removes
        /// them.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, EmployeeState> EmployeeStates;

        static EmployeeActivity()
        {
            EmployeeStates = new ConcurrentDictionary<Guid, EmployeeState>(4 * Environment.ProcessorCount, 1000);
        }

        protected EmployeeActivity(UserController controller, EmployeeState employeeState) : this(employeeState)
        {
            if (controller == null) throw new ArgumentNullException("controller");

            _controller = controller;
        }

        protected EmployeeActivity(EmployeeState employeeState)
        {
            _employeeState = employeeState;
        }

        public void Acquire(Guid employeeId, string locale)
        {
            // When the settings allow both at once, nothing is recorded and no conflict is
            // checked.
            if (IsSimultaneousExamAndPreparationAllowed(employeeId)) return;

            EmployeeStates.AddOrUpdate(
                employeeId,
                _employeeState,
                (id, currentState) => {
                    // An absent id gets this state directly, and an existing None or equal state
                    // is overwritten. Any other state is the other activity. In that case the
                    // thrown exception leaves the stored value unchanged. ConcurrentDictionary may
                    // run this delegate more than once under contention.
                    if (currentState == EmployeeState.None || currentState == _employeeState) return _employeeState;

                    DeleteCookie();
                    FormatAndThrowExceptionStringOnSimultaneuosAction(currentState, locale);
                    return EmployeeState.None;
                }
            );
        }

        public void Release(Guid employeeId, bool deleteCookie = true)
        {
            EmployeeStates.AddOrUpdate(
                employeeId,
                EmployeeState.None,
                (id,currState) => EmployeeState.None
            );
            if (deleteCookie) DeleteCookie();
        }

        public bool IsEmployeeHaveState(Guid employeeId)
        {
            // True for any employee acquired or released in this process, because a released
            // employee keeps a None entry.
            return EmployeeStates.ContainsKey(employeeId);
        }

        private void DeleteCookie()
        {
            if (_controller == null) return;

            _controller.DeleteUserCookie();
        }

        private static bool IsSimultaneousExamAndPreparationAllowed(Guid employeeId)
        {
            var employe = Repository.Of<Domain.LearningCenter.Entities.Employee, Guid>()
                .FirstOrDefault(e => e.Id == employeeId);
            // An unknown employee counts as not allowed, so the conflict check still applies.
            if (employe == null) return false;

            // Group and employee profiles are merged and those without saved exam settings (null
            // or Id 0) are dropped. The first by name decides: with profiles B and A, A's flag is
            // used. With none left, the group's own settings decide.
            var profiles = employe.Group.Profiles.Union(employe.Profiles)
                .Where(e => e.ExamSettings != null && e.ExamSettings.Id != 0)
                .OrderBy(p => p.Name)
                .ToList();

            return profiles.Any() 
                ? profiles.First().ExamSettings.IsSimultaneousExamAndPreparationAllowed
                : employe.Group.ExamSettings.IsSimultaneousExamAndPreparationAllowed;
        }

        private static void FormatAndThrowExceptionStringOnSimultaneuosAction(EmployeeState currentState, string locale)
        {
            string exam, exit, imagePath;
            switch (currentState)
            {
                case EmployeeState.Preparation:
                    exam = global::Calvanex.I18N.Calvanex.Auth.PreparationCase;
                    exit = global::Calvanex.I18N.Calvanex.Auth.ExitPreparationCase;
                    // Only the exact string en-US picks the En image; any other locale gets the Ru
                    // one, and a null locale throws here.
                    imagePath = locale.Equals("en-US") ? "exitPrepareEn.svg" : "exitPrepareRu.svg";
                    break;
                case EmployeeState.Exam:
                    exam = global::Calvanex.I18N.Calvanex.Auth.ExamCase;
                    exit = global::Calvanex.I18N.Calvanex.Auth.ExitExamCase;
                    imagePath = locale.Equals("en-US") ? "exitExamEn.svg" : "exitExamRu.svg";
                    break;
                default:
                    // Acquire handles None before calling, so this branch is not reached from
                    // there.
                    throw new ArgumentException("currentState is in inconsistent state! currentState: "
                        + currentState);
            }

            // A running exam with locale en-US yields the image path
            // ~/Content/Images/exitExamEn.svg.
            throw new CantExamAndPreparationSimultaneouslyException(
                string.Format(global::Calvanex.I18N.Calvanex.Auth.CantExamAndPreparationSimultaneously, exam, exit),
                string.Format("~/Content/Images/{0}", imagePath)
            );
        }
    }
}
