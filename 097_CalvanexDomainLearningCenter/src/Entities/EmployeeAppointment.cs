using System;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// An appointment (position) held by an employee: a row of the employee/appointment link.
    /// </summary>
    public class EmployeeAppointment
    {
        public virtual Guid EmployeeId { get; set; }

        public virtual int AppointmentId { get; set; }
    }
}
