/*
 * An email notification batch that also carries two GUID identifiers.
 */
using System;

namespace Calvanex.Sink.Domain.ValueObjects
{
    public class AsyncEmailNotificationBatch : EmailNotificationBatch
    {
        public Guid AsyncOperationId { get; set; }

        public Guid NodeId { get; set; }
        
    }
}
