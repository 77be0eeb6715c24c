/*
 * Material row identified by a Guid plus a version; the course strategy creates one from the
 * payload when no match exists.
 */
namespace Calvanex.Stat.Domain.Entities;

public class Material
    : Entity<long> {

    public Guid Identity { get; set; }

    public int Version { get; set; }

    public string Name { get; set; } = null!;
}
