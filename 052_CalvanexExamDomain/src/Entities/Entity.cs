namespace Calvanex.Exam.Domain.Entities;

/// <summary>
/// Base of the stored entities: an id of the given type, when the row was made and last changed.
/// </summary>
public abstract class Entity<TIdentity>
{
    public TIdentity Id { get; set; }

    public DateTime CreatedBy { get; set; }

    public DateTime? LastUpdated { get; set; }
}
