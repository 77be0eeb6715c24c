/*
 * Points EF Core's Material entity at the Materials table; no other mapping is set here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Dal.Ef.EntityConfigurations;

internal class MaterialConfiguration : IEntityTypeConfiguration<Material>
{
    public void Configure(EntityTypeBuilder<Material> builder)
        => builder.ToTable("Materials");
}
