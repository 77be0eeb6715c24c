using System;

namespace Calvanex.Domain.Exam.NHibernate.Profiles
{
    /// <summary>
    /// One row of an employee's profile table (the profile cards of the preparation home page), as
    /// ProfileTableProvider fills it; the date and result columns are display text.
    /// </summary>
    public class ProfileTableRowModel
    {
        public Guid EmployeeId { get; set; }
        public int ProfileId { get; set; }
        public string EmployeeFullName { get; set; }
        public string EmployeeSnils { get; set; }
        public string CompanyName { get; set; }
        public string AppointmentName { get; set; }
        public string GroupName { get; set; }
        public ProfileExamType ExamType { get; set; }
        public bool DoNotInheritIndirectProfiles { get; set; }
        public string ProfileResult { get; set; }
        public string NextDate { get; set; }
        public string DatePassed { get; set; }
        public string Profile { get; set; }
        public string ExamAreas { get; set; }
        public bool IsHaveProgress { get; set; }
        public int ReadinessPercentage { get; set; }
        public bool PreparationExamTestsAccess { get; set; }
        public string CoursesCountLabel { get; set; }
    }
}
