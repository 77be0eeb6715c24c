/*
 * Maps the generated course state entity to the CourseGeneratedStates table. No schema is set
 * here, so the table falls under the context's default schema.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainEntities = Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Dal.Ef.EntityConfigurations;

internal class CourseGeneratedStateConfiguration :
    IEntityTypeConfiguration<DomainEntities.CourseGeneratedState>
{
    public void Configure(EntityTypeBuilder<DomainEntities.CourseGeneratedState> builder)
    {
        builder.ToTable("CourseGeneratedStates");
    }
}
