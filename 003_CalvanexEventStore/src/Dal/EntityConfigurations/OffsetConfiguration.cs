/*
 * Maps Offset onto the offsets table with lowercase column names; each row holds a consumer
 * identity's position in one journal, read back by identity and journal on subscribe.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.EventStore.Domain.Entities;

namespace Calvanex.EventStore.Dal.EntityConfigurations;

internal class OffsetConfiguration : IEntityTypeConfiguration<Offset>
{
    public void Configure(EntityTypeBuilder<Offset> builder)
    {
        builder.ToTable("offsets");
        builder.Property(e => e.Id).HasColumnName("id");
        builder.Property(e => e.CreatedBy).HasColumnName("createdby");
        builder.Property(e => e.LastUpdated).HasColumnName("lastupdated");
        builder.Property(e => e.ConsumerIdentity).HasColumnName("consumeridentity");
        builder.Property(e => e.Journal).HasColumnName("journal");
        // Stores an event id, not a count of events read.
        builder.Property(e => e.Value).HasColumnName("value");
    }
}
