using System.Collections.Generic;

namespace Calvanex.Domain.Common
{
	/// <summary>
	/// Represents a group.
	/// </summary>
	/// <typeparam name="TEntity">The type of entities.</typeparam>
	public class EntitiesGroup<TEntity>
	{
		/// <summary>
		/// Gets or sets a collection of entities.
		/// </summary>
		public IEnumerable<TEntity> Entities { get; set; }

		/// <summary>
		/// Gets or sets a name of the group.
		/// </summary>
		public string GroupName { get; set; }

		/// <summary>
		/// Gets or sets a display name of the group.
		/// </summary>
		public string DisplayName { get; set; }

		/// <summary>
		/// Gets or sets a company name of the group.
		/// </summary>
		public string Company { get; set; }
	}

	/// <summary>
	/// Represents a grouped subset of entities.
	/// </summary>
	/// <typeparam name="TEntity">The type of entities.</typeparam>
	public class GroupedEntitiesPage<TEntity>
	{
		/// <summary>
		/// Gets or sets the total number of entities in a persistent storage.
		/// </summary>
		public int TotalCount { get; set; }

		/// <summary>
		/// Gets or sets a list of grouped entities.
		/// </summary>
		public IEnumerable<EntitiesGroup<TEntity>> Groups { get; set; }
	}
}
