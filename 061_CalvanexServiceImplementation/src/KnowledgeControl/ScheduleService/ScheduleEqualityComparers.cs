namespace Calvanex.Service.Implementation.KnowledgeControl.ScheduleService
{
    using System.Collections.Generic;
    using Contract.KnowledgeControl;
    using Contract.KnowledgeControl.Schedule.ForEmployee;

    /// <summary>
    /// Merges scheduled exams that repeat (one course reached through several profiles): equal
    /// when every field is equal.
    /// </summary>
    public class ScheduledExamEqualityComparer : IEqualityComparer<ScheduledExam>
    {
        public bool Equals(ScheduledExam x, ScheduledExam y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.FullName == y.FullName && x.TestUrl == y.TestUrl && x.TestUrlRequestMethod == y.TestUrlRequestMethod
                && x.HasTickets == y.HasTickets && x.IsFinished == y.IsFinished && x.IsPassed == y.IsPassed
                && x.IsTraining == y.IsTraining && x.IsPreparationPassedTraining == y.IsPreparationPassedTraining;
        }

        public int GetHashCode(ScheduledExam obj)
        {
            return (obj.FullName ?? string.Empty).GetHashCode() ^ (obj.TestUrl ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>
    /// Groups schedule rows by employee: equal when the ids are equal.
    /// </summary>
    public class EmployeeEqualityComparer : IEqualityComparer<Employee>
    {
        public bool Equals(Employee x, Employee y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.Id == y.Id;
        }

        public int GetHashCode(Employee obj)
        {
            return obj.Id.GetHashCode();
        }
    }
}
