/*
 * Maps EmployeeActivityByTopics to its own table and makes both its Material and Topic references
 * required; neither Material nor Topic gets a collection navigation back to these rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Dal.Ef.EntityConfigurations;

internal class EmployeeActivityByTopicsConfiguration : IEntityTypeConfiguration<EmployeeActivityByTopics>
{
    public void Configure(EntityTypeBuilder<EmployeeActivityByTopics> builder)
    {
        builder
            .ToTable("EmployeeActivityByTopics");

        builder
            .HasOne(e => e.Material)
            .WithMany()
            .IsRequired();

        builder
            .HasOne(e => e.Topic)
            .WithMany()
            .IsRequired();
    }
}
