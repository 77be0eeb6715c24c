/*
 * Maps LatestVersionMaterials to a database view as a keyless entity, which EF Core can query but
 * never tracks or saves.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Dal.Ef.EntityConfigurations;

internal class LatestVersionMaterialsConfiguration : IEntityTypeConfiguration<LatestVersionMaterials>
{
    public void Configure(EntityTypeBuilder<LatestVersionMaterials> builder)
        => builder
            .ToView("LatestVersionMaterials")
            .HasNoKey();
}
