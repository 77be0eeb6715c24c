/*
 * Declares a single Insert for one cached question schema entity.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
	public interface IOptimisticLockDisconnectedCachedQuestionSchemaRepository
	{
		void Insert(CachedQuestionSchema entity);
	}
}
