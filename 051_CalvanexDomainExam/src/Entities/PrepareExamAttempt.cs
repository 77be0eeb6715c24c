/*
 * Attempt variant that adds a ticket, supplied by subclasses, and a passed flag.
 */
namespace Calvanex.Domain.Exam.Entities
{
    public abstract class PrepareExamAttempt : Attempt
    {
        public abstract CachedTicket Ticket { get; }
        public virtual bool IsPassed { get; set; }
    }
}
