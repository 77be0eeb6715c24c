/*
 * Event payload naming, by id, the attempt to remove.
 */
namespace Calvanex.Exam.Domain.Entities.Events;

public class RemoveAttemptEvent
{
    public Guid AttemptId { get; set; }
}
