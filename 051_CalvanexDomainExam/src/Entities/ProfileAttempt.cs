/*
 * Profile exam attempt that reports AttemptType.ProfileAttempt. It adds employee positions, exam
 * areas, registry numbers, a passed flag and an optional knowledge control reason.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Entities
{
    public abstract class ProfileAttempt : Attempt, IAttempt
    {
        public virtual ICollection<CachedEmployeePosition> EmployeePositions { get; }
        public virtual ICollection<string> ExamAreas { get; }
        public abstract ICollection<string> RegistryNumbers { get; }

        public virtual bool IsPassed { get; set; }
        public override AttemptType AttemptType => AttemptType.ProfileAttempt;

        public virtual KnowledgeControlReason? KnowledgeControlReason { get; set; }
    }
}
