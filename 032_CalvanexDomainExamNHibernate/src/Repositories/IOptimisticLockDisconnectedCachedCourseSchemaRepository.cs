/*
 * Declares a single Insert for one cached course schema entity.
 */
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
	public interface IOptimisticLockDisconnectedCachedCourseSchemaRepository
	{
		void Insert(CachedCourseSchema entity);
	}
}
