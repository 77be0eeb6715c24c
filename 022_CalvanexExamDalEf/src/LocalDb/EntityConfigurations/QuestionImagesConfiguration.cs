/*
 * Maps QuestionImage to the QuestionImages table, requires every stored field, and indexes images
 * by question, version and name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Dal.Ef.LocalDb.EntityConfigurations;

internal class QuestionImagesConfiguration: IEntityTypeConfiguration<QuestionImage>
{
    public void Configure(EntityTypeBuilder<QuestionImage> builder)
    {
        builder.ToTable("QuestionImages");
        builder.Property(e => e.Name).IsRequired();
        builder.Property(e => e.QuestionId).IsRequired();
        builder.Property(e => e.Version).IsRequired();
        builder.Property(e => e.Mime).IsRequired();
        builder.Property(e => e.Data).IsRequired();
        
        // The index is not unique. Duplicates are kept out by the repository's existence check,
        // which also compares Mime.
        builder.HasIndex(e => new { e.QuestionId, e.Version, e.Name });
        
        // Neither property gets a column.
        builder.Ignore(e => e.LastUpdated);
        builder.Ignore(e => e.CreatedBy);
    }
}
