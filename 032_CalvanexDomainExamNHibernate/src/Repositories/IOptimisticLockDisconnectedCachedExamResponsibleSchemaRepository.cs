/*
 * Declares a single Insert for one cached exam responsible schema entity.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
	public interface IOptimisticLockDisconnectedCachedExamResponsibleSchemaRepository
	{
		void Insert(CachedExamResponsibleSchema entity);
	}
}
