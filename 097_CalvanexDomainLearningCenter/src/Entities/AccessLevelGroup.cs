using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A group that an access level (of system users) is allowed to see.
    /// </summary>
    public class AccessLevelGroup : Entity<int>
    {
        public virtual int AccessLevelId { get; set; }

        public virtual Group Group { get; set; }
    }
}
