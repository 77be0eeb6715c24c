/*
 * Contract for fetching a collection of detached entities filtered by a parameters object.
 */
using System.Collections.Generic;

namespace JALNOTIX.Core.Data
{
	public interface IReadOnlyDisconnectedEntityRepositoryWithParams<TEntity, TParams>
	{
		ICollection<TEntity> GetAll(TParams @params);
	}
}
