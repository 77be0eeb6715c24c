/*
 * A flat row for one attempt, with its pass result and the employee, company, course and group
 * details copied in as plain values for a study flows listing.
 */
using System;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Dto
{
    public class AttemptGetStudyFlowsDto
    {
        public Guid Id { get; set; }
        public DateTime StartTime { get; set; }
        public bool IsPassed { get; set; }
        public string EmployeeFullName { get; set; }
        /// <summary>
        /// Positions and study flows are single strings, not lists, so several values must already
        /// be joined into text before they reach this row.
        /// </summary>
        public string EmployeePositions { get; set; }
        public string EmployeeNumber { get; set; }
        public string EmployeePlacement { get; set; }
        public string CompanyName { get; set; }
        public string CompanyInn { get; set; }
        public string CourseName { get; set; }
        public string GroupName { get; set; }
        public DateTime? Birthday { get; set; }
        public string Snils { get; set; }
        public string EmployeeStudyFlows { get; set; }
        /// <summary>
        /// Five numbered slots hold extra properties by position. Nothing here names what each slot
        /// contains.
        /// </summary>
        public string AdditionalProperty_0 { get; set; }
        public string AdditionalProperty_1 { get; set; }
        public string AdditionalProperty_2 { get; set; }
        public string AdditionalProperty_3 { get; set; }
        public string AdditionalProperty_4 { get; set; }
    }
}
