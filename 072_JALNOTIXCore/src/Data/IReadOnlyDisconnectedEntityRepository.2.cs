/*
 * Contract for fetching every detached entity as one collection.
 */
using System.Collections.Generic;

namespace JALNOTIX.Core.Data
{
	public interface IReadOnlyDisconnectedEntityRepository<TEntity>
	{
		ICollection<TEntity> GetAll();
	}
}
