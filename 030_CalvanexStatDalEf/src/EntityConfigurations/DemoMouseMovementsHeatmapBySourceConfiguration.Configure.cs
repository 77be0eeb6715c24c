/*
 * Maps the DemoMouseMovementsHeatmapBySource entity to its table and stores its mouse movement
 * points in a single jsonb column through a JSON conversion.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Dal.Ef.EntityConfigurations;

internal partial class DemoMouseMovementsHeatmapBySourceConfiguration
{
    /// <summary>
    /// The [x, y] points are kept as one jsonb array of arrays.
    /// </summary>
    public void Configure(EntityTypeBuilder<DemoMouseMovementsHeatmapBySource> builder)
    {
        builder
            .ToTable("DemoMouseMovementsHeatmapsBySource");

        // Json.NET serializes the list on save and reads it back as a list of int arrays.
        builder
            .Property(e => e.MouseMovements)
            .HasColumnType("jsonb")
            .HasConversion(
                v => JsonConvert.SerializeObject(v),
                v => JsonConvert.DeserializeObject<List<int[]>>(v));
    }
}
