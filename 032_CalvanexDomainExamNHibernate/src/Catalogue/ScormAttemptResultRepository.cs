/*
 * Builds the SCORM exam summary for one employee and a set of materials from today's attempts.
 * Matching non-deleted attempts are loaded, and the latest finished attempt per test is kept. Each
 * kept attempt is assessed by IExamAssessor, and the results are split into exam and preliminary
 * attempts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.Scorm;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Catalogue
{
    public class ScormAttemptResultRepository : IScormAttemptResultRepository
    {
        private readonly IExamAssessor _examAssessor;

        private readonly IRepository<AttemptSchema, Guid> _attemptRepository;

        public ScormAttemptResultRepository(
            IExamAssessor examAssessor,
            IRepository<AttemptSchema, Guid> attemptRepository)
        {
            _examAssessor = examAssessor;
            _attemptRepository = attemptRepository;
        }
        
        public ScormExam GetScormExamBy(ICollection<Guid> materials, Guid employeeId)
        {
            // The window runs from today's local midnight up to, but not including, the next
            // midnight.
            var attemptPeriodStart = DateTime.Today.AddDays(0);
            var attemptPeriodEnd = attemptPeriodStart.AddDays(1);

            // Filtering by employee, materials, deletion and day runs in the query. After
            // AsEnumerable, grouping runs in memory and keeps per test only the attempt with the
            // latest FinishTime. Example: attempts finishing at 10:00 and 11:00 leave only the
            // 11:00 one.
            var groups = _attemptRepository
                .Where(a =>
                    a.ConcreteEmployeeId == employeeId
                    && materials.Contains(a.TestMapped.UniqueId)
                    && !a.IsDeleted

                    && a.StartTime >= attemptPeriodStart
                    && a.StartTime < attemptPeriodEnd)
                .AsEnumerable()
                .GroupBy(a => a.TestMapped.Id)
                .SelectMany(a => a.OrderByDescending(b => b.FinishTime).Take(1))
                .Select(e =>
                {
                    // Pass state and error count come from the assessor, while the type and task
                    // count come from the attempt.
                    var result = _examAssessor.Assess(e);

                    return new ScormAttempt
                    {
                        IsPassed = result.IsPassed,
                        ErrorsCount = result.ErrorsCount,
                        AttemptType = e.AttemptTypeMapped,
                        QuestionsCount = e.TasksCount
                    };
                })
                .GroupBy(e => e.AttemptType)
                .ToList();


            // CourseCount is the number of requested materials, whether or not any attempts were
            // found.
            return new ScormExam
            {
                CourseCount = materials.Count,
                ExamAttempts = Select(groups, AttemptType.Exam),
                PreliminaryExamAttempts = Select(groups, AttemptType.Preliminary)
            };
        }

        /// <summary>
        /// Attempts of other types are dropped, and a missing group gives an empty list.
        /// </summary>
        private static ICollection<ScormAttempt> Select(IList<IGrouping<AttemptType, ScormAttempt>> groups, AttemptType attemptType)
        {
            return groups
                .Where(e => e.Key == attemptType)
                .SelectMany(e => e)
                .ToList();
        }
    }
}
