/*
 * Payload for FinishAttempt; the reducer matches the node by CalvanexNodeName and finalises
 * AttemptId at Timestamp.
 */
using System;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    public class FinishAttemptEvent
    {
        public DateTime Timestamp { get; set; }
        public Guid AttemptId { get; set; }
        public bool IsPassed { get; set; }
        public Guid EmployeeId { get; set; }
        public string CalvanexNodeName { get; set; }
    }
}
