/*
 * Declares a single Insert for one cached image schema entity.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
	public interface IOptimisticLockDisconnectedCachedImageSchemaRepository
	{
		void Insert(CachedImageSchema entity);
	}
}
