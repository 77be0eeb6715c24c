using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A report (by its id) that an access level (of system users) may not open.
    /// </summary>
    public class AccessLevelReport : Entity<int>
    {
        public virtual int AccessLevelId { get; set; }

        public virtual Guid ForbiddenReport { get; set; }
    }
}
