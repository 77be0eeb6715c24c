using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Dto
{
    /// <summary>
    /// An employee of a study flow package with the codes of the courses they are to take.
    /// </summary>
    public class StudyFlowEmployee
    {
        public Guid EmployeeId { get; set; }

        public string EmployeeFullName { get; set; }

        public string EmployeeName { get; set; }

        public string EmployeeSurname { get; set; }

        public string EmployeeGivenname { get; set; }

        public string AppointmentName { get; set; }

        public string CompanyName { get; set; }

        public string PlacementName { get; set; }

        public string EmployeeEmail { get; set; }

        public List<string> Codes { get; set; }

        public string Snils { get; set; }

        public string Birthday { get; set; }

        public string UILocale { get; set; }
    }
}
