using System.Collections.Generic;

namespace Calvanex.Domain.Common
{
	/// <summary>
	/// Represents query parameter sets' data container.
	/// </summary>
	public class SortOptions
	{
		/// <summary>
		/// Gets or sets name of a column to sort by.
		/// </summary>
		public string SortByColumn { get; set; }
		/// <summary>
		/// Represents sort direction: true - ascending, false - descending, null - asc.
		/// </summary>
		public bool? SortAsc { get; set; }
	}

	/// <summary>
	/// Represents query parameter sets' data container.
	/// </summary>
	public class PagingValues
	{
		/// <summary>
		/// Gets or sets page size if result should be split to pages.
		/// Set to null to supress output split.
		/// </summary>
		public int? PageSize { get; set; }
		/// <summary>
		/// Gets or sets page number if result paging is enabled.
		/// </summary>
		public int? PageNumber { get; set; }
		/// <summary>
		/// Gets or sets name of a column to sort by.
		/// </summary>
		public string SortByColumn { get; set; }
		/// <summary>
		/// Represents sort direction: true - ascending, false - descending, null - asc.
		/// </summary>
		public bool? SortAsc { get; set; }

		/// <summary>
		/// Represents additional sorting options, that should be applied after primary sorting option: SortByColumn/SortAsc
		/// </summary>
		public IEnumerable<SortOptions> AdditionalSorting { get; set; }
	}
}
