/*
 * Maps Course onto the Branches table of the context's default schema and names the column for
 * each stored property. The ignored properties have no column; AreaName and AreaImgClass are
 * filled later by CourseRepository from the area cache.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Dal.Ef.CalvanexCatalogue.EntityConfigurations
{
    public class CourseConfiguration : IEntityTypeConfiguration<Course>
    {
        public void Configure(EntityTypeBuilder<Course> builder)
        {
            builder.ToTable("Branches");
            // Id is read from uniqueId, which the course SQL returns as b.UniqueId.
            builder.Property(e => e.Id).HasColumnName("uniqueId");
            builder.Property(e => e.Name).HasColumnName("name");
            builder.Property(e => e.Code).HasColumnName("code");
            builder.Property(e => e.FileName).HasColumnName("filename");

            builder.Ignore(e => e.CreatedBy);
            builder.Ignore(e => e.LastUpdated);
            builder.Ignore(e => e.AreaName);
            builder.Ignore(e => e.AreaImgClass);
            builder.Ignore(e => e.Status);
            builder.Ignore(e => e.LastAttemptId);
        }
    }
}
