/*
 * Finalizes prepare-on-topic attempts. It runs the shared finishing steps of
 * NHibernateAttemptFinalizerBase, then has the exam assessor grade the attempt and stores its
 * error count as MistakesCount. Finally it wraps the schema as a PrepareOnTopicAttempt for the
 * result.
 */
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Common.Nodes;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using System;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
	public class NHibernatePrepareOnTopicAttemptFinalizer :
		NHibernateAttemptFinalizerBase<PrepareOnTopicAttemptSchema, PrepareOnTopicAttempt>
	{
		readonly INodesRepository _nodesRepository;
		readonly IExamAssessor _examAssessor;


		public NHibernatePrepareOnTopicAttemptFinalizer(IRepositoryFactory repoFactory,
			INodesRepository nodesRepository, IExamAssessor examAssessor)
			: base(repoFactory)
		{
			// Both dependencies are required, and a missing one fails at construction.
			if (nodesRepository == null)
			{
				throw new ArgumentNullException("nodesRepository");
			}
			if (examAssessor == null)
			{
				throw new ArgumentNullException("examAssessor");
			}

			_nodesRepository = nodesRepository;
			_examAssessor = examAssessor;
		}


		protected override PrepareOnTopicAttempt Wrap(PrepareOnTopicAttemptSchema attempt)
		{
			return new PrepareOnTopicAttemptWrapper(attempt, _nodesRepository);
		}


		protected override void Finalize(PrepareOnTopicAttemptSchema attempt,
			DateTime? finishTime = null, bool isTimerFinish = false, string ipAddress = "")
		{
			// The base step runs first, so the assessor sees the attempt already marked finished
			// with its finish time and IP address set.
			base.Finalize(attempt, finishTime, isTimerFinish, ipAddress);
			ExamResult examResult = _examAssessor.Assess(attempt);
			attempt.MistakesCount = examResult.ErrorsCount;
		}
	}
}
