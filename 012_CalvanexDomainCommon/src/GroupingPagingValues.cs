namespace Calvanex.Domain.Common
{
	/// <summary>
	/// Represents parameters for a grouped paging query. If the PageSize is not blank, all groups sorted by SortGroupsByColumn or GroupByColumn will be sent. Otherwise, groups will be paginated and set to Calvanex.Domain.Common.GroupedEntitiesPage`1.Groups.
	/// </summary>
	public class GroupingPagingValues : PagingValues
	{
		/// <summary>
		/// Gets or sets name of a column to group entities by.
		/// </summary>
		public string GroupByColumn { get; set; }
		/// <summary>
		/// Gets or sets name of a column to sort groups by.
		/// </summary>
		public string SortGroupsByColumn { get; set; }
		/// <summary>
		/// Represents sort direction: true - ascending, false - descending, null - asc.
		/// </summary>
		public bool? SortGroupsAsc { get; set; }

		/// <summary>
		/// Gets or sets value that means that paging will performed inside groups.
		/// When true, whole result set will be sent but each group order will be updated with sort params defined for paging.
		/// In false, group sorting overrides internal sorting that defined in page.
		/// </summary>
		public bool EndToEndSorting { get; set; }
	}
}
