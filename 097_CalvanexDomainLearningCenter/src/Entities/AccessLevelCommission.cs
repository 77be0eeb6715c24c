using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A commission that an access level (of system users) is allowed to see.
    /// </summary>
    public class AccessLevelCommission : Entity<int>
    {
        public virtual int AccessLevelId { get; set; }

        public virtual Commission Commission { get; set; }
    }
}
