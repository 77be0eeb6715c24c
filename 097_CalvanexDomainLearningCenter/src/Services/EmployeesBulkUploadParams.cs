using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// What a bulk save of employees checks against: the node's companies, placements, appointments
    /// and employees, the fields the node requires, and the companies the saving user may fill
    /// (null: any).
    /// </summary>
    public class EmployeesBulkUploadParams
    {
        public ICollection<Company> Companies { get; set; }

        public ICollection<Placement> Placements { get; set; }

        public ICollection<Appointment> Appointments { get; set; }

        public ICollection<Employee> Employees { get; set; }

        public ICollection<EmployeeAppointment> EmployeeAppointments { get; set; }

        public bool IsSnilsRequired { get; set; }

        public bool IsBirthdayRequired { get; set; }

        public bool IsAppointmentRequired { get; set; }

        public bool IsCompanyRequired { get; set; }

        public ICollection<string> AllowedCompaniesNames { get; set; }
    }
}
