/*
 * Marks an exam attempt as finished and reports the outcome. FinalizeAttempt loads the stored
 * attempt schema by id, which throws AttemptNotFoundException when none exists. It runs the
 * overridable Finalize step only if the attempt is not yet finished. It then returns the employee
 * id, the already-finished flag and the attempt converted by the subclass's Wrap.
 */
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using System;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
	public abstract class NHibernateAttemptFinalizerBase<TAttempt, TEntity> : IAttemptFinalizer<TEntity>
		where TAttempt : AttemptSchema
		where TEntity : Entities.Attempt
	{
		private readonly IRepositoryFactory _repoFactory;


		public NHibernateAttemptFinalizerBase(IRepositoryFactory repoFactory)
		{
			_repoFactory = repoFactory;
		}


		protected abstract TEntity Wrap(TAttempt attempt);


		protected virtual void Finalize(TAttempt attempt, DateTime? finishTime = null,
			bool isTimerFinish = false, string ipAddress = "")
		{
			attempt.IsFinished = true;
			attempt.IpAddress = ipAddress;
			if (isTimerFinish && (attempt.Settings.TimeMode == ExamTimeLimit.StepTimer ||
				attempt.Settings.TimeMode == ExamTimeLimit.MiniTimer))
			{
				// StepTimer allows TimeLimit minutes in total, while MiniTimer allows TimeLimit
				// minutes per task. For example, MiniTimer with TimeLimit 2 and 10 tasks gives
				// 1200 seconds. TimeLimit must have a value in these modes.
				int seconds = attempt.Settings.TimeMode != ExamTimeLimit.StepTimer
					? attempt.Settings.TimeLimit.Value * attempt.TasksCount * 60
					: attempt.Settings.TimeLimit.Value * 60;

				// If fewer than 60 seconds of the limit remained, or the limit has passed, the
				// finish time is pinned to the exact end of the limit instead of the clock.
				if (seconds - (DateTime.Now - attempt.StartTime).TotalSeconds < 60)
				{
					attempt.FinishTime = attempt.StartTime.AddSeconds(seconds);
				}
				else
				{
					attempt.FinishTime = finishTime ?? DateTime.Now;
				}
			}
			else
			{
				attempt.FinishTime = finishTime ?? DateTime.Now;
			}
		}


		protected virtual TAttempt GetAttemptById(Guid attemptId)
		{
			TAttempt attempt = _repoFactory.CreateFor<TAttempt, Guid>()
				.GetById(attemptId);

			if (attempt == null)
			{
				throw new AttemptNotFoundException(attemptId);
			}

			return attempt;
		}


		public AttemptFinalizationResult<TEntity> FinalizeAttempt(Guid attemptId,
			DateTime? finishTime = null, bool isTimerFinish = false, string ipAddress = "")
		{
			TAttempt attempt = GetAttemptById(attemptId);
			// Captured before Finalize, so a repeated call leaves the stored fields untouched and
			// reports AlreadyFinalized as true.
			bool isAlreadyFinalized = attempt.IsFinished;

			if (!isAlreadyFinalized)
			{
				Finalize(attempt, finishTime, isTimerFinish, ipAddress);
			}

			return new AttemptFinalizationResult<TEntity>
			{
				ConcreteEmployeeId = attempt.ConcreteEmployeeId,
				AlreadyFinalized = isAlreadyFinalized,
				Attempt = Wrap(attempt)
			};
		}
	}
}
