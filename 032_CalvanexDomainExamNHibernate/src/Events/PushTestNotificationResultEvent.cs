/*
 * Result of a test push notification, applied to the async operation by the node whose id is
 * NodeId.
 */
using System;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    public class PushTestNotificationResultEvent
    {
        public Guid AsyncOperationId { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
        public Guid NodeId { get; set; }
    }
}
