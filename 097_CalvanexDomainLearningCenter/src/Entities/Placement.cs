using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// An employee's placement (workplace), known by its name.
    /// </summary>
    public class Placement : Entity<int>, JALNOTIX.Core.Data.Entities.IPermanent
    {
        public virtual string Name { get; set; }

        public virtual bool IsActive { get; set; }
    }
}
