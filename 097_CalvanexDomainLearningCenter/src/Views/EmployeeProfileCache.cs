using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Views
{
    /// <summary>
    /// A row of the EmployeeProfileCache view (created by the schema initializer): a profile an
    /// employee holds directly (Priority "0"), through the group ("1"), an appointment ("2") or the
    /// company ("3"), with the later of the employee's and the profile's change dates.
    /// </summary>
    public class EmployeeProfileCache : Entity<string>
    {
        public virtual Guid EmployeeId { get; set; }

        public virtual int ProfileId { get; set; }

        public virtual DateTime? Changed { get; set; }

        public virtual int Periodicity { get; set; }

        public virtual string Priority { get; set; }
    }
}
