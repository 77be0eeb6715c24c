using System;
using Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// An unfinished exam attempt as the time-out finisher reads and updates it: its timing, its
    /// error count against the allowed maximum, and its outcome.
    /// </summary>
    public class ExceededAttempt
    {
        public Guid Id { get; set; }

        public Guid ConcreteEmployeeId { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime? FinishTime { get; set; }

        public DateTime? LastAnswerTime { get; set; }

        public ExamTimeLimit TimeMode { get; set; }

        public int TimeLimit { get; set; }

        public int TaskCount { get; set; }

        public int ErrorCount { get; set; }

        public int MaxErrorsCount { get; set; }

        public bool IsPassed { get; set; }

        public bool IsDeleted { get; set; }
    }
}
