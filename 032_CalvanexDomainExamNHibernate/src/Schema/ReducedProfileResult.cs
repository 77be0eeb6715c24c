using System;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// The fields of a profile result that shifting its next date reads and writes.
    /// </summary>
    public class ReducedProfileResult
    {
        public int Id { get; set; }

        public DateTime Timestamp { get; set; }

        public DateTime? NextDate { get; set; }

        public Guid ConcreteEmployeeId { get; set; }

        public int ConcreteProfileId { get; set; }

        public ProfileExamType ExamType { get; set; }
    }
}
