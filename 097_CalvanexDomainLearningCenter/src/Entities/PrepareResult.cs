using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// An employee's preparation on a course, as the preparation protocol and the schedule read
    /// it: the employee (name, company, placement, SNILS, profiles, exam areas), the course and
    /// when it was last worked on.
    /// </summary>
    public class PrepareResult : Entity<int>
    {
        public virtual Guid EmployeeId { get; set; }

        public virtual string EmployeeFullName { get; set; }

        public virtual string EmployeeCompanyName { get; set; }

        public virtual string EmployeePlacementName { get; set; }

        public virtual string Snils { get; set; }

        public virtual string ProfilesName { get; set; }

        public virtual string ExamAreas { get; set; }

        public virtual string CourseCode { get; set; }

        public virtual string CourseNameWithCode { get; set; }

        public virtual DateTime LastTimestamp { get; set; }

        public virtual Calvanex.Domain.Exam.ProfileExamType ProfileExamType { get; set; }
    }
}
