/*
 * Wraps another attempt finalizer so that finalizing the attempt and closing profiles for exceeded
 * attempts run in one unit of work. That unit of work is committed only when the attempt was not
 * already finalized.
 */
using System;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.ProfileResults;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
	public class NHibernateExamAttemptFinalizerDecorator<TEntity> : IAttemptFinalizer<TEntity>
		where TEntity : Entities.Attempt
	{
		private readonly IAttemptFinalizer<TEntity> _attemptFinalizer;
		private readonly IProfileResultService _profileResultService;
		private readonly IUnitOfWorkFactory _uowFactory;

		public NHibernateExamAttemptFinalizerDecorator(IAttemptFinalizer<TEntity> attemptFinalizer, IProfileResultService profileResultService, IUnitOfWorkFactory uowFactory)
		{
			if(attemptFinalizer == null) throw new ArgumentNullException("attemptFinalizer");
			if(profileResultService == null) throw new ArgumentNullException("profileResultService");

			_attemptFinalizer = attemptFinalizer;
			_profileResultService = profileResultService;
			_uowFactory = uowFactory;
		}

		public AttemptFinalizationResult<TEntity> FinalizeAttempt(Guid attemptId, DateTime? finishTime = null, bool isTimerFinish = false, string ipAddress = "")
		{
			using (var uow = _uowFactory.Create())
			{
				var result =_attemptFinalizer.FinalizeAttempt(attemptId, finishTime, isTimerFinish, ipAddress);

				// This runs even for an attempt that was already finalized, but its changes are
				// committed only in the branch below. If either call throws, the unit of work is
				// disposed without Commit.
				_profileResultService.FinishProfile4ExceededAttempts(attemptId);

				if (!result.AlreadyFinalized)
					uow.Commit();

				return result;
			}
		}
	}
}
