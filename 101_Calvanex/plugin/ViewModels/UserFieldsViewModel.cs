using System;
using System.Collections.Generic;

namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// The employee's user settings panel: the employee and the names of his additional properties.
    /// </summary>
    public class UserFieldsViewModel
    {
        public Guid EmployeeId { get; set; }

        public Dictionary<string, string> EmployeeAdditionalPropertiesMap { get; set; }
    }
}
