using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The terminals page: the subdivisions to filter by and the user's scope.
    /// </summary>
    public class ManageTerminalViewModel
    {
        public IEnumerable<SelectListItem> AllSubdivisions { get; set; }

        public int SubdivisionId { get; set; }

        public bool IsGlobal { get; set; }

        public bool IsExclusive { get; set; }

        public string ErrorMessage { get; set; }

        public string ListSeparator { get; set; }

        public string SubdivisionsSeparator { get; set; }
    }
}
