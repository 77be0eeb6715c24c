/*
 * Base for stored records; IsNew is true while Id still equals its default.
 */
namespace Calvanex.Sub.Domain.Entities;

public abstract class Entity<TId>
{
    public TId Id { get; set; }
    public DateTime Timestamp { get; set; }
    public bool IsNew => Equals(Id, default(TId));
}
