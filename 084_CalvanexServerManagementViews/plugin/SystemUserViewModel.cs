using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The system users page: the subdivisions to filter by and the separators of its lists.
    /// </summary>
    public class SystemUserViewModel
    {
        public IEnumerable<SelectListItem> AllSubdivisions { get; set; }

        public int SubdivisionId { get; set; }

        public string SubdivisionsSeparator { get; set; }

        public string ListSeparator { get; set; }
    }
}
