/*
 * Maps the UnhandledEvent entity to the UnhandledEvents table for Entity Framework Core and sets
 * only the table name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainEntities = Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Dal.Ef.EntityConfigurations;

internal class UnhandledEventConfiguration :
    IEntityTypeConfiguration<DomainEntities.UnhandledEvent>
{
    public void Configure(EntityTypeBuilder<DomainEntities.UnhandledEvent> builder)
    {
        builder.ToTable("UnhandledEvents");
    }
}
