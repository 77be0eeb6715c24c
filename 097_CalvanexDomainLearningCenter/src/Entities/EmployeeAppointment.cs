using System;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// Link of an employee to one of his appointments.
    /// </summary>
    public class EmployeeAppointment
    {
        public Guid EmployeeId { get; set; }

        public int AppointmentId { get; set; }
    }
}
