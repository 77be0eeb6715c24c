/*
 * Declares a single Insert for one cached answer schema entity.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
	public interface IOptimisticLockDisconnectedCachedAnswerSchemaRepository
	{
		void Insert(CachedAnswerSchema entity);
	}
}
