using System;
using Calvanex.Domain.Exam;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A profile result written as a flat row: the result's own fields with the ids of its cached
    /// employee, group and profile (instead of mapped references).
    /// </summary>
    public class FluentProfileResult
    {
        public virtual int Id { get; set; }

        public virtual int EmployeeId { get; set; }

        public virtual int GroupId { get; set; }

        public virtual int ProfileId { get; set; }

        public virtual DateTime Timestamp { get; set; }

        public virtual DateTime? NextDate { get; set; }

        public virtual DateTime? DatePassed { get; set; }

        public virtual DateTime? PreviousDate { get; set; }

        public virtual bool IsTemporary { get; set; }

        public virtual bool IsDeleted { get; set; }

        public virtual bool IsClosed { get; set; }

        public virtual int ConcreteProfileId { get; set; }

        public virtual Guid ConcreteEmployeeId { get; set; }

        public virtual Calvanex.Domain.Exam.KnowledgeControlReason? KnowledgeControlReason { get; set; }

        public virtual ProfileExamType ExamType { get; set; }

        public virtual string ProtocolPath { get; set; }

        public virtual string ProtocolNumber { get; set; }

        public virtual bool ManualFinish { get; set; }

        public virtual bool? IsPassed { get; set; }
    }
}
