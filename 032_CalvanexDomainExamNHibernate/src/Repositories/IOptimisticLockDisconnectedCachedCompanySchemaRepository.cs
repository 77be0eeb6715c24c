/*
 * Declares a single Insert for one cached company schema entity.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
	public interface IOptimisticLockDisconnectedCachedCompanySchemaRepository
	{
		void Insert(CachedCompanySchema entity);
	}
}
