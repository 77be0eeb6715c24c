using System;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// Payload for CallRosMinTrud: the result file of a registry request, for the async operation
    /// of the addressed node.
    /// </summary>
    public class PullRosMinTrudPackageResultEvent
    {
        public Guid NodeId { get; set; }
        public Guid AsyncOperationId { get; set; }
        public string FilePath { get; set; }
        public string Message { get; set; }
    }
}
