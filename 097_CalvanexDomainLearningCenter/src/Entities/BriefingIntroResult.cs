using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// An employee's result of an introductory briefing: the briefing and the course name shown
    /// in its place when one is given.
    /// </summary>
    public class BriefingIntroResult : Entity<int>
    {
        public virtual string AlternativeCourceName { get; set; }

        public virtual Calvanex.Briefing.Domain.Entities.Briefing Briefing { get; set; }
    }
}
