/*
 * Material row keyed by a Guid identity and a version, with a name.
 */
namespace Calvanex.Stat.Domain.Entities;

public class LatestVersionMaterials : Entity<long> {

    public Guid Identity { get; set; }

    public int Version { get; set; }

    public string Name { get; set; } = null!;
}
