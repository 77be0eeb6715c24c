/*
 * Abstract profile result for one employee on one profile. It holds exam dates, status flags,
 * protocol path and number, attempt scores and the proctoring verdict. The profile, employee,
 * group, attempts and additional event results are abstract read-only properties that subclasses
 * supply.
 */
namespace Calvanex.Domain.Exam.Entities {
    using System;
    using System.Collections.Generic;

    public abstract class ProfileResult {
        public virtual DateTime Timestamp { get; set; }

        public virtual DateTime? NextDate { get; set; }

        public virtual DateTime? DatePassed { get; set; }

        public virtual DateTime? PreviousDate { get; set; }

        public virtual bool IsTemporary { get; set; }

        public virtual bool IsDeleted { get; set; }

        public virtual bool IsClosed { get; set; }

        public abstract CachedProfile Profile { get; }

        public abstract CachedEmployee Employee { get; }

        public abstract CachedGroup Group { get; }

        public virtual int ConcreteProfileId { get; set; }

        public virtual Guid ConcreteEmployeeId { get; set; }

        public virtual KnowledgeControlReason? KnowledgeControlReason { get; set; }

        public virtual ProfileExamType ExamType { get; set; }

        public virtual string ProtocolPath { get; set; }

        public virtual string ProtocolNumber { get; set; }

        public virtual string LastResult4Course { get; set; }

        public virtual bool? NotApprovedByProctoring { get; set; }

        /// <summary>
        /// Результат проктоинга в виде строки
        /// </summary>
        public virtual string NotApprovedByProctoringDisplay {
            // Maps the three-state NotApprovedByProctoring to a localized label: null gives
            // NoData, true gives NotApprovedByProctoring and false gives ApprovedByProctoring.
            get {
                if (NotApprovedByProctoring == null)
                    return I18N.ProfileResult.NoData;
                if (NotApprovedByProctoring == true)
                    return I18N.ProfileResult.NotApprovedByProctoring;
                    return I18N.ProfileResult.ApprovedByProctoring;
            }
        }

        public virtual string AttemptsScores { get; set; }

        public virtual bool ManualFinish { get; set; }

        public abstract IEnumerable<Attempt> Attempts { get; }

        public virtual bool? IsPassed { get; set; }

        public abstract IEnumerable<AdditionalEventResult> AdditionalEventResults { get; }

        /// <summary>
        /// Protected, so only subclasses can be created.
        /// </summary>
        protected ProfileResult() {
        }
    }
}
