/*
 * Consumer's position in one journal; Value is the last committed event Id, zero before any
 * commit.
 */
namespace Calvanex.EventStore.Domain.Entities;

public class Offset
{
    public int Id { get; set; }

    public DateTime CreatedBy { get; set; }

    public DateTime? LastUpdated { get; set; }

    public string ConsumerIdentity { get; set; } = null!;

    public string Journal { get; set; } = null!;

    public int Value { get; set; }
}
