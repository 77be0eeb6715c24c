using System.Collections.Generic;

namespace Calvanex.Domain.Common
{
	/// <summary>
	/// Represents generic entity repository interface.
	/// </summary>
	/// <typeparam name="TEntity">Type of entity.</typeparam>
	/// <typeparam name="TId">Entity ID field</typeparam>
	public interface IEntityProvider<TEntity, TId>
	{
		TEntity GetById(TId id);
		IEnumerable<TEntity> GetAll();
	}
}
