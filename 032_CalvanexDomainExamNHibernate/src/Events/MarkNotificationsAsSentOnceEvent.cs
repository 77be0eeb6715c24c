/*
 * Payload listing employee and profile pairs to record as notified once, for the node whose id is
 * NodeId.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    public class OnceSentNotificationItem
    {
        public Guid EmployeeId { get; set; }
        public int ProfileId { get; set; }

        public static IEqualityComparer<OnceSentNotificationItem> EqualityComparer { get; } = new EmployeeIdProfileIdEqualityComparer();

        /// <summary>
        /// Two items are equal when both their employee id and profile id match. Items of different
        /// runtime types are never equal, even when their ids match.
        /// </summary>
        private sealed class EmployeeIdProfileIdEqualityComparer : IEqualityComparer<OnceSentNotificationItem>
        {
            public bool Equals(OnceSentNotificationItem x, OnceSentNotificationItem y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;
                return x.EmployeeId.Equals(y.EmployeeId) && x.ProfileId == y.ProfileId;
            }

            public int GetHashCode(OnceSentNotificationItem obj)
            {
                unchecked
                {
                    // The employee hash is multiplied by 397 and XORed with the profile id;
                    // unchecked keeps the multiplication wrapping on overflow even when the
                    // project checks arithmetic.
                    return (obj.EmployeeId.GetHashCode() * 397) ^ obj.ProfileId;
                }
            }
        }
    }
    public class MarkNotificationsAsSentOnceEvent
    {
        public ICollection<OnceSentNotificationItem> OnceSentNotifications { get; set; }
        public DateTime CreatedAt { get; set; }
        public Guid NodeId { get; set; }
    }
}
