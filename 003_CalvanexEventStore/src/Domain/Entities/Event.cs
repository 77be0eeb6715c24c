/*
 * Stored event: text content tagged with its journal, ordered by Id.
 */
namespace Calvanex.EventStore.Domain.Entities;

public class Event
{
    public int Id { get; set; }

    public DateTime CreatedBy { get; set; }

    public string Content { get; set; } = null!;

    public string Journal { get; set; } = null!;
}
