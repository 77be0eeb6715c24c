using System;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
	/// <summary>
	/// Finalizer of ticket-based (tested) attempts: after the base finishes the attempt, the
	/// assessor's result gives its mistake count and whether it is passed.
	/// </summary>
	public abstract class NHibernateTestingAttemptFinalizerBase<TAttempt, TEntity> : NHibernateAttemptFinalizerBase<TAttempt, TEntity>
		where TAttempt : PrepareExamAttemptSchema
		where TEntity : Entities.Attempt
	{
		private readonly IExamAssessor _examAssessor;

		protected NHibernateTestingAttemptFinalizerBase(IRepositoryFactory repoFactory, IExamAssessor examAssessor)
			: base(repoFactory)
		{
			if (examAssessor == null)
			{
				throw new ArgumentNullException("examAssessor");
			}
			_examAssessor = examAssessor;
		}

		protected override void Finalize(TAttempt attempt, DateTime? finishTime = null,
			bool isTimerFinish = false, string ipAddress = "")
		{
			base.Finalize(attempt, finishTime, isTimerFinish, ipAddress);
			ExamResult examResult = _examAssessor.Assess(attempt);
			attempt.MistakesCount = examResult.ErrorsCount;
			attempt.IsPassed = examResult.IsPassed;
		}
	}
}
