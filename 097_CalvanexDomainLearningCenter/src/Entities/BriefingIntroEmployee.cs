using System.Collections.Generic;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// An employee as the introductory briefing records him: the names of his company, placement,
    /// appointment and subdivision, and his briefing results.
    /// </summary>
    public class BriefingIntroEmployee : Entity<int>
    {
        public virtual string FullName { get; set; }

        public virtual string Number { get; set; }

        public virtual string CompanyName { get; set; }

        public virtual string PlacementName { get; set; }

        public virtual string AppointmentName { get; set; }

        public virtual string SubdivisionName { get; set; }

        public virtual ICollection<BriefingIntroResult> Results { get; set; }
    }
}
