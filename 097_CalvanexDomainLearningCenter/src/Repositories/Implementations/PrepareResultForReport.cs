using System;
using Calvanex.Domain.Exam;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// A row of the preparation results protocol: a stored preparation result (see
    /// <see cref="Entities.PrepareResult"/>, the rows these protocols are filtered from).
    /// </summary>
    public class PrepareResultForReport
    {
        public int Id { get; set; }

        public Guid EmployeeId { get; set; }

        public string EmployeeFullName { get; set; }

        public string EmployeeCompanyName { get; set; }

        public string EmployeePlacementName { get; set; }

        public string Snils { get; set; }

        public string ProfilesName { get; set; }

        public string ExamAreas { get; set; }

        public string CourseCode { get; set; }

        public string CourseNameWithCode { get; set; }

        public DateTime LastTimestamp { get; set; }

        public ProfileExamType ProfileExamType { get; set; }
    }
}
