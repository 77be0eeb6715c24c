using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Views
{
    /// <summary>
    /// A row of the EmployeeProfileCache view (created by the schema initializer): a profile that
    /// an employee has directly or through the group, an appointment or the company (Priority 0-3).
    /// </summary>
    public class EmployeeProfileCache : Entity<string>
    {
        public virtual Guid EmployeeId { get; set; }

        public virtual int ProfileId { get; set; }

        public virtual DateTime Changed { get; set; }

        public virtual int Periodicity { get; set; }

        public virtual string Priority { get; set; }
    }
}
