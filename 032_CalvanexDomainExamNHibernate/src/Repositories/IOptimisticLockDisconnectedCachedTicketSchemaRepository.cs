/*
 * Declares a single Insert for one cached ticket schema entity.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
	public interface IOptimisticLockDisconnectedCachedTicketSchemaRepository
	{
		void Insert(CachedTicketSchema entity);
	}
}
