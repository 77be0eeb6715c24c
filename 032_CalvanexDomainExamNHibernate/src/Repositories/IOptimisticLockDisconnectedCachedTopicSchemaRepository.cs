/*
 * Declares a single Insert for one cached topic schema entity.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
	public interface IOptimisticLockDisconnectedCachedTopicSchemaRepository
	{
		void Insert(CachedTopicSchema entity);
	}
}
