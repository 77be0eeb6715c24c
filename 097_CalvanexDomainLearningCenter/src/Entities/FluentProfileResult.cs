using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A profile result written as a flat row: the result with the ids of its cached employee,
    /// group and profile (instead of mapped references).
    /// </summary>
    public class FluentProfileResult : ProfileResult
    {
        public virtual int Id { get; set; }

        public virtual int EmployeeId { get; set; }

        public virtual int GroupId { get; set; }

        public virtual int ProfileId { get; set; }
    }
}
