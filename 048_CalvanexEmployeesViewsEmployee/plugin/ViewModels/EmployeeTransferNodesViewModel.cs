using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Employees.ViewModels
{
    /// <summary>
    /// The nodes of Employee/Transfer: the list to choose from and their names, written into the
    /// page's script.
    /// </summary>
    public class EmployeeTransferNodesViewModel
    {
        public IEnumerable<SelectListItem> AllNodes { get; set; }

        public string NodeNamesMap { get; set; }
    }
}
