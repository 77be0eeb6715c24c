/*
 * Finds an employee's latest existing exam attempts for given materials through repositories made
 * by an injected factory. Each public method builds a query with the shared GetAttempts filter,
 * which keeps attempts started today or passed within a window set by durationOfExam. The methods
 * then narrow by attempt type and order by finish time, newest first. Most of them take the
 * one-attempt-per-exam switch from application settings.
 */
namespace Calvanex.Domain.Exam.NHibernate
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calvanex.Domain.Exam.NHibernate.Schema;
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Properties;
    using global::NHibernate.Linq;
    using Calvanex.Domain.Exam;

    public class NHibernateExistingAttemptProvider : IExistingAttemptProvider
    {
        private readonly IRepositoryFactory _repositoryFactory;

        public NHibernateExistingAttemptProvider(IRepositoryFactory repositoryFactory)
        {
            // Failing fast here keeps every later CreateFor call free of a null check.
            if (repositoryFactory == null)
            {
                throw new ArgumentNullException(nameof(repositoryFactory));
            }

            _repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// Returns the newest preliminary attempt for one material, or null if none matches,
        /// loading TestMapped in the same query.
        /// </summary>
        public PreliminaryExamAttemptSchema GetExistingPreliminaryExamAttempt(Guid employeeId, Guid materialUniqueId, int durationOfExam = 1)
        {
            return GetAttempts(
                        employeeId, 
                        new[] { materialUniqueId }, 
                        durationOfExam,
                        _repositoryFactory.CreateFor<PreliminaryExamAttemptSchema, Guid>(),
                        Settings.Default.DisableOneAttemptPerExamCheck)
                   .Where(a => a.AttemptTypeMapped == AttemptType.Preliminary)
                   .Fetch(a => a.TestMapped)
                   .OrderByDescending(a => a.FinishTime)
                   .FirstOrDefault();
        }

        /// <summary>
        /// Passes false for the switch, so the stricter filter in GetAttempts applies whatever the
        /// setting says; only passed attempts count, and TestMapped is not fetched.
        /// </summary>
        public PreliminaryExamAttemptSchema GetPassedRequiredExistingPreliminaryExamAttempt(Guid employeeId, Guid materialUniqueId, int durationOfExam = 1)
        {
            IRepository<PreliminaryExamAttemptSchema, Guid> preliminaryExamAttemptSchemaRepo = _repositoryFactory.CreateFor<PreliminaryExamAttemptSchema, Guid>();
            return GetAttempts(employeeId, new[] { materialUniqueId },  durationOfExam, preliminaryExamAttemptSchemaRepo, false)
                .Where(a => a.AttemptTypeMapped == AttemptType.Preliminary && a.IsPassed)
                .OrderByDescending(a => a.FinishTime)
                .FirstOrDefault();
        }


        /// <summary>
        /// Same as the preliminary lookup but keeps every attempt type except Preliminary.
        /// </summary>
        public ExamAttemptSchema GetExistingExamAttempt(Guid employeeId, Guid materialUniqueId, int durationOfExam = 1)
        {
            return GetAttempts(
                    employeeId, 
                    new[] { materialUniqueId }, 
                    durationOfExam,
                    _repositoryFactory.CreateFor<ExamAttemptSchema, Guid>(),
                    Settings.Default.DisableOneAttemptPerExamCheck)
                .Where(a => a.AttemptTypeMapped != AttemptType.Preliminary)
                .Fetch(a => a.TestMapped)
                .OrderByDescending(a => a.FinishTime)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns the newest non-preliminary attempt for each material that has one; materials
        /// with no matching attempt are simply absent from the list.
        /// </summary>
        public IList<ExamAttemptSchema> GetExistingExamAttemptsForMaterials(Guid employeeId,
            Guid[] materialsUniqueIds, int durationOfExam = 1)
        {
            return GetAttempts(
                    employeeId,
                    materialsUniqueIds,
                    durationOfExam,
                    _repositoryFactory.CreateFor<ExamAttemptSchema, Guid>(),
                    Settings.Default.DisableOneAttemptPerExamCheck).AsEnumerable()
                .Where(a => a.AttemptTypeMapped != AttemptType.Preliminary)
                .GroupBy(a => a.TestMapped.UniqueId)
                .Select(g => g.OrderByDescending(x => x.FinishTime).FirstOrDefault())
                .ToList();
        }

        /// <summary>
        /// Builds, but does not run, a query over one employee's non-deleted attempts whose test is
        /// among the given materials; callers add their own filters on top.
        /// </summary>
        private static IQueryable<TExamAttemptSchema> GetAttempts<TExamAttemptSchema>(
            Guid employeeId, 
            Guid[] materialsUniqueIds,
            int durationOfExam,
            IRepository<TExamAttemptSchema, Guid> attemptRepo,
            bool disableOneAttemptPerExamCheck) where TExamAttemptSchema : ExamAttemptSchema
        {
            IQueryable<TExamAttemptSchema> attempts = attemptRepo
                .Where(a => a.ConcreteEmployeeId == employeeId && !a.IsDeleted && materialsUniqueIds.Contains(a.TestMapped.UniqueId));

            var attemptPeriodStart = DateTime.Today;
            var attemptPeriodEnd = attemptPeriodStart.AddDays(1);

            // The window for passed attempts counts back from today: durationOfExam 1 gives 0, so
            // only attempts finished today; 3 gives 2, so finishes from two days before today
            // onward.
            var period = durationOfExam - 1;

            // With the check on, any attempt started today counts, finished or not, along with
            // passed attempts inside the window.
            if (!disableOneAttemptPerExamCheck)
            {
                attempts = attempts
                    .Where(a => (a.StartTime >= attemptPeriodStart && a.StartTime < attemptPeriodEnd)
                        || (a.FinishTime >= DateTime.Today.AddDays(-period) && a.IsPassed));
            }
            else
            {
                // With the check off, only unfinished attempts started today count, so a finished
                // attempt that did not pass does not count; && binds tighter than ||, so the
                // passed-in-window branch stays separate.
                attempts = attempts
                    .Where(a => (a.StartTime >= attemptPeriodStart && a.StartTime < attemptPeriodEnd) && !a.IsFinished
                        || (a.FinishTime >= DateTime.Today.AddDays(-period) && a.IsPassed));
            }

            return attempts;
        }
    }
}
