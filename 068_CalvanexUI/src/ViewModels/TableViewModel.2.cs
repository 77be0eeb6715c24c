/*
 * Holds one table request's paging, sorting and grouping choices, plus per-column handler maps
 * that TableViewModelExtensions checks before it falls back to reflection.
 */
using System.Collections.Generic;

namespace Calvanex.UI.ViewModels
{
    public class TableViewModel
    {
        /// <summary>
        /// The maps are created here so lookups never meet a null dictionary. Their keys are
        /// matched against SortColumn and GroupBy with the default, case-sensitive string comparer.
        /// </summary>
        public TableViewModel()
        {
            SortingHandlers = new Dictionary<string, IExpressionBuilder>();
            GroupingHandlers = new Dictionary<string, IExpressionBuilder>();
            OrderByHandlers = new Dictionary<string, IOrderByBuilder>();
        }

        /// <summary>
        /// Paging applies only when both PageSize and CurrentPage are set; a CurrentPage of 1 or
        /// less gives the first page.
        /// </summary>
        public int? PageSize { get; set; }
        public int? CurrentPage { get; set; }
        public string SortColumn { get; set; }
        public string GroupBy { get; set; }
        /// <summary>
        /// When set, names a property read from the first row of each group to serve as that
        /// group's key.
        /// </summary>
        public string PropertyTitle { get; set; }
        /// <summary>
        /// Null means no column sort, even when SortColumn is filled in.
        /// </summary>
        public bool? SortAsc { get; set; }

        public IDictionary<string, IExpressionBuilder> SortingHandlers { get; private set; }
        public IDictionary<string, IExpressionBuilder> GroupingHandlers { get; private set; }
        public IDictionary<string, IOrderByBuilder> OrderByHandlers { get; private set; }
    }
}
