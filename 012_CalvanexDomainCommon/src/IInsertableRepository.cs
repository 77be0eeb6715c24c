using System;

namespace Calvanex.Domain.Common
{
	/// <summary>
	/// Represents interface for insertable repositoties.
	/// </summary>
	/// <typeparam name="TEntity">Type of entity.</typeparam>
	/// <typeparam name="TId">Entity ID field</typeparam>
	public interface IInsertableRepository<TEntity, TId>
		: IEntityProvider<TEntity, TId>
	{
		TId Add(TEntity entity);
	}
}
