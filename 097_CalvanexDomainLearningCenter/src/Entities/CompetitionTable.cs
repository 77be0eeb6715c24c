using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A table (workplace) of a competition, offered until it is registered.
    /// </summary>
    public class CompetitionTable : Entity<int>
    {
        public virtual string Name { get; set; }

        public virtual bool IsRegistered { get; set; }
    }
}
