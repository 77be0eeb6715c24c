/*
 * Declares a single Insert for one cached placement schema entity.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
	public interface IOptimisticLockDisconnectedCachedPlacementSchemaRepository
	{
		void Insert(CachedPlacementSchema entity);
	}
}
