/*
 * Data classes that carry one employee's details back as a response: company, appointment, full
 * and split name parts, Snils, birthday as a string, the employee's profile entries and a
 * missing-profiles count.
 */
namespace Calvanex.Domain.LearningCenter
{
    using System.Collections.Generic;
    using Calvanex.Domain.LearningCenter.Dto;

    public class AssignProfiles4EmployeeData
    {
        public EmployeeForResponce Employee { get; set; }
    }

    public class EmployeeForResponce
    {
        public string EmployeeFullName { get; set; }

        public string CompanyName { get; set; }

        public string AppointmentName { get; set; }

        public string Snils { get; set; }

        public string Birthday { get; set; }

        public string EmployeeName { get; set; }

        public string EmployeeSurname { get; set; }

        public string EmployeeGivenname { get; set; }

        public IList<EmployeeProfileForResponce> EmployeeProfiles { get; set; }

        /// <summary>
        /// Set independently of EmployeeProfiles; nothing here derives it from that list.
        /// </summary>
        public int MissingProfilesCount { get; set; }
    }
}
