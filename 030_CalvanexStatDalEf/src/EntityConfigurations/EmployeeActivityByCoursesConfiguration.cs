/*
 * Maps the EmployeeActivityByCourses entity to its own table for EF Core and makes its Material
 * reference required, with no collection navigation back on Material.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Dal.Ef.EntityConfigurations;

internal class EmployeeActivityByCoursesConfiguration : IEntityTypeConfiguration<EmployeeActivityByCourses>
{
    public void Configure(EntityTypeBuilder<EmployeeActivityByCourses> builder)
    {
        builder
            .ToTable("EmployeeActivityByCourses");

        builder
            .HasOne(e => e.Material)
            .WithMany()
            .IsRequired();
    }
}
