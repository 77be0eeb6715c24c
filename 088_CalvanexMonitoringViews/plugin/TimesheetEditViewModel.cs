using System;

namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The form that fills the timesheet of the selected employees of a study flow for a date.
    /// </summary>
    public class TimesheetEditViewModel
    {
        public string EmployeeIds { get; set; }

        public Guid StudyFlowId { get; set; }

        public DateTime TimesheetDate { get; set; }

        public int HourNumber { get; set; }
    }
}
