/*
 * Holds a table's paging, sorting and grouping request state, together with named handler maps for
 * building sorting, grouping and ordering expressions. Nullable values mean the setting was not
 * given. The three maps start empty and cannot be replaced, only filled.
 */
using System.Collections.Generic;

namespace Calvanex.UI.ViewModels
{
    public class TableViewModel
    {
        public TableViewModel()
        {
            SortingHandlers = new Dictionary<string, IExpressionBuilder>();
            GroupingHandlers = new Dictionary<string, IExpressionBuilder>();
            OrderByHandlers = new Dictionary<string, IOrderByBuilder>();
        }

        public int? PageSize { get; set; }
        public int? CurrentPage { get; set; }

        public string SortColumn { get; set; }

        public string AdditionalSortColumn { get; set; }

        public string GroupBy { get; set; }

        public bool? SortAsc { get; set; }

        public IDictionary<string, IExpressionBuilder> SortingHandlers { get; private set; }
        public IDictionary<string, IExpressionBuilder> GroupingHandlers { get; private set; }
        public IDictionary<string, IOrderByBuilder> OrderByHandlers { get; private set; }
    }
}
