using System.Collections.Generic;

namespace Calvanex.Domain.Common
{
	/// <summary>
	/// Represents a subset of entities.
	/// </summary>
	/// <typeparam name="TEntity">The type of entities.</typeparam>
	public class EntitiesPage<TEntity>
	{
		/// <summary>
		/// Gets or sets a collection of entities.
		/// </summary>
		public ICollection<TEntity> Entities { get; set; }

		/// <summary>
		/// Gets or sets the total number of entities in a persistent storage.
		/// </summary>
		public int TotalCount { get; set; }
	}
}
