/*
 * Maps the key-value partition entity to the GlobalStorage table and the process entity to Nodes,
 * keeping runtime-only process members out of the schema.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Supervisor.Domain.Entities;

namespace Calvanex.Supervisor.EfDal.EntityConfigurations
{
    internal class KVPartitionConfiguration : IEntityTypeConfiguration<KVPartition>
    {
        public void Configure(EntityTypeBuilder<KVPartition> builder)
        {
            builder.ToTable("GlobalStorage");
        }
    }

    internal class CalvanexProcessConfiguration : IEntityTypeConfiguration<CalvanexProcess>
    {
        public void Configure(EntityTypeBuilder<CalvanexProcess> builder)
        {
            builder.ToTable("Nodes");

            // The entity holds Id as a string while the column stores a Guid; an Id that is not
            // valid GUID text makes Guid.Parse throw FormatException when the value is converted
            // for the database.
            builder.Property(e => e.Id)
                .HasConversion(v => System.Guid.Parse(v), v => v.ToString());

            // These four members get no columns, so they are neither saved nor loaded.
            builder.Ignore(e => e.Type);
            builder.Ignore(e => e.Process);
            builder.Ignore(e => e.IsPaused);
            builder.Ignore(e => e.LastStarted);

            // These columns carry prefixed names and are lowered with the rest by CalvanexContext.
            builder.Property(e => e.Quota).HasColumnName("LocalNodeQuota");
            builder.Property(e => e.ActivationKey).HasColumnName("ActivatableNodeActivationKey");
            builder.Property(e => e.DistributionLabel).HasColumnName("LocalNodeDistributionLabel");
        }
    }
}
