using System;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// Payload for FinalizeProfile; the reducer uses EmployeeId and CalvanexNodeName.
    /// </summary>
    public class FinalizeProfileEvent
    {
        public DateTime Timestamp { get; set; }
        public Guid EmployeeId { get; set; }
        public string CalvanexNodeName { get; set; }
    }
}
