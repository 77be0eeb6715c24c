/*
 * Holds only plain properties and no logic; ConcreteEmployeeId is a Guid and ConcreteProfileId an
 * int, the same id types EmployeeProfile uses.
 */
using System;
using Calvanex.Domain.Exam;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A profile result reduced to what shifting profiles reads and writes.
    /// </summary>
    public class ReducedProfileResult
    {
        public virtual int Id { get; set; }

        public virtual DateTime Timestamp { get; set; }

        /// <summary>
        /// Nullable: null when no next or passed date is set.
        /// </summary>
        public virtual DateTime? NextDate { get; set; }

        public virtual DateTime? DatePassed { get; set; }

        public virtual Guid ConcreteEmployeeId { get; set; }

        public virtual int ConcreteProfileId { get; set; }

        public virtual ProfileExamType ExamType { get; set; }

        public virtual bool IsTemporary { get; set; }

        public virtual bool IsDeleted { get; set; }
    }
}
