/*
 * Finalizer for prepare-exam attempts. NHibernateTestingAttemptFinalizerBase, which receives the
 * exam assessor, does the finishing. This class only turns the finished schema into the
 * PrepareExamAttempt returned to callers, passing along the nodes repository.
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
	public class NHibernatePrepareExamAttemptFinalizer :
		NHibernateTestingAttemptFinalizerBase<PrepareExamAttemptSchema, PrepareExamAttempt>
	{
		readonly INodesRepository _nodesRepository;


		public NHibernatePrepareExamAttemptFinalizer(IRepositoryFactory repoFactory,
			INodesRepository nodesRepository, IExamAssessor examAssessor)
			: base(repoFactory, examAssessor)
		{
			// Fails at construction rather than later, when Wrap would first use the repository.
			if (nodesRepository == null)
			{
				throw new ArgumentNullException("nodesRepository");
			}
			_nodesRepository = nodesRepository;
		}


		protected override PrepareExamAttempt Wrap(PrepareExamAttemptSchema attempt)
		{
			return new PrepareExamAttemptWrapepr(attempt, _nodesRepository);
		}
	}
}
