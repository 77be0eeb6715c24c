/*
 * Read-only view of an attempt: its type, employee positions, exam areas, registry numbers and
 * right-answer percent, which may be null.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Entities
{
    public interface IAttempt
    {
        ICollection<CachedEmployeePosition> EmployeePositions { get; }

        AttemptType AttemptType { get; }

        float? RightAnswersPercent { get; }

        ICollection<string> ExamAreas { get; }

        ICollection<string> RegistryNumbers { get; }
    }
}
