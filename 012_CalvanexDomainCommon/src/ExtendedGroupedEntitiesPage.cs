using System.Collections.Generic;

namespace Calvanex.Domain.Common
{
	/// <summary>
	/// Represents a group with extended information.
	/// </summary>
	/// <typeparam name="TEntity">The type of entities.</typeparam>
	public class ExtendedEntitiesGroup<TEntity> : EntitiesGroup<TEntity>
	{
		/// <summary>
		/// The name of a group
		/// </summary>
		public string CurrentGroupName { get; set; }

		/// <summary>
		/// The id of a group
		/// </summary>
		public int CurrentGroupId { get; set; }
	}

	/// <summary>
	/// Represents a grouped subset of entities.
	/// </summary>
	/// <typeparam name="TEntity">The type of entities.</typeparam>
	public class ExtendedGroupedEntitiesPage<TEntity>
	{
		/// <summary>
		/// Gets or sets the total number of entities in a persistent storage.
		/// </summary>
		public int TotalCount { get; set; }

		/// <summary>
		/// Gets or sets a list of grouped entities.
		/// </summary>
		public IEnumerable<ExtendedEntitiesGroup<TEntity>> Groups { get; set; }
	}
}
