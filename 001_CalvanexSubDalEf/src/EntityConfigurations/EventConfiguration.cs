/*
 * Maps the Event entity to the Events table for Entity Framework Core and configures nothing
 * beyond the table name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainEntities = Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Dal.Ef.EntityConfigurations;

internal class EventConfiguration :
    IEntityTypeConfiguration<DomainEntities.Event>
{
    public void Configure(EntityTypeBuilder<DomainEntities.Event> builder)
    {
        builder.ToTable("Events");
    }
}
