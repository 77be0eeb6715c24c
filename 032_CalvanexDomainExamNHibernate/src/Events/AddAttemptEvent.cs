using System;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// Payload for AddAttempt; the reducer creates attempt Id for EmployeeId on the named node, with
    /// the ticket and its questions as the event carries them.
    /// </summary>
    public class AddAttemptEvent
    {
        public Guid Id { get; set; }
        public DateTime CreatedBy { get; set; }
        public Guid EmployeeId { get; set; }
        public Guid MaterialId { get; set; }
        public AttemptType AttemptType { get; set; }
        public int TicketNumber { get; set; }
        public Guid[] TicketQuestions { get; set; }
        public string CalvanexNodeName { get; set; }
    }
}
