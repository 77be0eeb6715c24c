using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A profile that an access level (of system users) is allowed to see.
    /// </summary>
    public class AccessLevelProfile : Entity<int>
    {
        public virtual int AccessLevelId { get; set; }

        public virtual Profile Profile { get; set; }
    }
}
