using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// An additional event (beside the exam) that a profile may require: its name, type and JSON
    /// settings (AdditionalEventSettings).
    /// </summary>
    public class AdditionalEvent : Entity<int>
    {
        public virtual string Name { get; set; }
    }
}
