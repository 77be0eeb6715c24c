/*
 * Result of sending a file over the network; only Success status marks the async operation as
 * successful.
 */
using System;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    public class SendFileViaNetworkResultEvent
    {
        public Guid AsyncOperationId { get; set; }
        public SendHttpFileStatus Status { get; set; }
        public string Message { get; set; }
        public string MessageToLog { get; set; }
        public string CalvanexNodeName { get; set; }
    }
}
