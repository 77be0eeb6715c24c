/*
 * Base for stored rows: an Id of type TId plus local and UTC creation stamps and optional update
 * stamps.
 */
namespace Calvanex.Stat.Domain.Entities;

public abstract class Entity<TId> {

    public TId Id { get; set; } = default!;

    public DateTime Timestamp { get; set; }

    public DateTime UtcTimestamp { get; set; }

    public DateTime? LastUpdated { get; set; }

    public DateTime? UtcLastUpdated { get; set; }
}
