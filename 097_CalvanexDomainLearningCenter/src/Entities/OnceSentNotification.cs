using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A profile notification that is sent only once to an employee: stored when it has been sent
    /// (by the notification executor, or from a MarkNotificationsAsSentOnce event), so it is not
    /// sent again.
    /// </summary>
    public class OnceSentNotification : Entity<int>
    {
        public virtual DateTime CreatedAt { get; set; }

        public virtual Guid EmployeeId { get; set; }

        public virtual int ProfileId { get; set; }
    }
}
