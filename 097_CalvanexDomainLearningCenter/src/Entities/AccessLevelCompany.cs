using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A company that an access level (of system users) is allowed to see.
    /// </summary>
    public class AccessLevelCompany : Entity<int>
    {
        public virtual int AccessLevelId { get; set; }

        public virtual Company Company { get; set; }
    }
}
