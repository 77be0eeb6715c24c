/*
 * Finalizes prepare-on-course attempts. The base finalization runs first, then the assessor scores
 * the attempt and the error count is stored on the entity as MistakesCount. Callers receive the
 * schema entity wrapped together with the nodes repository.
 */
using System;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    public class NHibernatePrepareOnCourseAttemptFinalizer : NHibernateAttemptFinalizerBase<PrepareOnCourseAttemptSchema, PrepareOnCourseAttempt>
    {
        private readonly IExamAssessor _examAssessor;
        private readonly INodesRepository _nodesRepository;

        /// <summary>
        /// Both added dependencies are required, and repoFactory is passed on to the base.
        /// </summary>
        public NHibernatePrepareOnCourseAttemptFinalizer(IRepositoryFactory repoFactory, INodesRepository nodesRepository, IExamAssessor examAssessor) : base(repoFactory)
        {
            if (nodesRepository == null) throw new ArgumentNullException("nodesRepository");
            if (examAssessor == null) throw new ArgumentNullException("examAssessor");
            _examAssessor = examAssessor;
            _nodesRepository = nodesRepository;
        }

        protected override PrepareOnCourseAttempt Wrap(PrepareOnCourseAttemptSchema attempt)
        {
            return new PrepareOnCourseAttemptWrapper(attempt, _nodesRepository);
        }

        protected override void Finalize(PrepareOnCourseAttemptSchema attempt, DateTime? finishTime = null, bool isTimerFinish = false, string ipAddress = "")
        {
            base.Finalize(attempt, finishTime, isTimerFinish, ipAddress);
            // Assessment follows the base step, so MistakesCount is written after whatever the
            // base finalization sets.
            ExamResult result = _examAssessor.Assess(attempt);
            attempt.MistakesCount = result.ErrorsCount;
        }
    }
}
