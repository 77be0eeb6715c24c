using System.Collections.Generic;

namespace Calvanex.Employees.ViewModels
{
    /// <summary>
    /// Employee/Print: the group's name and its employees, a row each.
    /// </summary>
    public class EmployeePrintViewModel
    {
        public string GroupName { get; set; }

        public IEnumerable<EmployeePrintRowViewModel> Employees { get; set; }
    }
}
