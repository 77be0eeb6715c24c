using System;
using System.Collections.Generic;

namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The form that shifts the selected profiles to a new date.
    /// </summary>
    public class EmployeeProfileShiftViewModel
    {
        public ICollection<string> objects { get; set; }

        public DateTime ShiftDate { get; set; }
    }
}
