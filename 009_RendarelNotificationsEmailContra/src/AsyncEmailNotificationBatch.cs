/*
 * Extends EmailNotificationBatch with two settable Guid properties, AsyncOperationId and NodeId.
 */
using System;

namespace Rendarel.Notifications.Email.Contracts
{
    public class AsyncEmailNotificationBatch : EmailNotificationBatch
    {
        public Guid AsyncOperationId { get; set; }
        public Guid NodeId { get; set; }
    }
}
