/*
 * Maps Employee to the Employees table and requires the creator, workplace token and node name
 * columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Dal.Ef.LocalDb.EntityConfigurations;

internal class EmployeeConfiguration: IEntityTypeConfiguration<Employee>
{
    public void Configure(EntityTypeBuilder<Employee> builder)
    {
        builder.ToTable("Employees");
        builder.Property(e => e.CreatedBy).IsRequired();
        builder.Property(e => e.WorkPlaceToken).IsRequired();
        builder.Property(e => e.CalvanexNodeName).IsRequired();
        
        // The index is not unique, so two employees may share a token and full name. FullName
        // itself stays optional here.
        builder.HasIndex(e => new { e.WorkPlaceToken, e.FullName });
    }
}
