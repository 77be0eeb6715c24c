/*
 * Maps Event onto the events table with lowercase column names; the consumer's raw query selects
 * from this table and filters on the journal and id columns, so renaming them here breaks it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.EventStore.Domain.Entities;

namespace Calvanex.EventStore.Dal.EntityConfigurations;

internal class EventConfiguration : IEntityTypeConfiguration<Event>
{
    public void Configure(EntityTypeBuilder<Event> builder)
     {
            builder.ToTable("events");
            builder.Property(e => e.Id).HasColumnName("id");
            builder.Property(e => e.CreatedBy).HasColumnName("createdby");
            builder.Property(e => e.Content).HasColumnName("content");
            builder.Property(e => e.Journal).HasColumnName("journal");
     }
}
