using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// Exam settings shared by the groups and profiles that point at them.
    /// </summary>
    public class ExamSettings : Entity<int>
    {
        public virtual bool BlockExamFromDifferentWorkplaces { get; set; }

        public virtual bool IsSimultaneousExamAndPreparationAllowed { get; set; }
    }
}
