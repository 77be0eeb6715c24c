using System;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Which employees' profile assignments are read (null: all).
    /// </summary>
    public class EmployeeProfileFilter
    {
        public Guid[] EmployeeIds { get; set; }
    }
}
