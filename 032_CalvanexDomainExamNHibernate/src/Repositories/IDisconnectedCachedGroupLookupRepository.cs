/*
 * Declares one query returning cached group schema rows for a filter string.
 */
using System.Collections.Generic;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
	public interface IDisconnectedCachedGroupLookupRepository
	{
		ICollection<CachedGroupSchema> GetAll(string filter);
	}
}
