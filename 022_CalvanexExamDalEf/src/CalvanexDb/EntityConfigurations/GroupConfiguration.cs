/*
 * Maps the Group value object onto the group table, with one lower-case column per property.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Dal.Ef.CalvanexDb.EntityConfigurations
{
    /// <summary>
    /// Конфигурация объекта Группа
    /// </summary>
    public class GroupConfiguration : IEntityTypeConfiguration<Group>
    {
        /// <inheritdoc/>
        public void Configure(EntityTypeBuilder<Group> builder)
        {
            builder.ToTable("group");
            // GroupRepository's raw SQL selects Id, Name, AllowExam and AllowExamPreparation, so
            // these four mappings are what fill a Group read there.
            builder.Property(e => e.Id).HasColumnName("id");
            builder.Property(e => e.Name).HasColumnName("name");
            builder.Property(e => e.AllowExam).HasColumnName("allowexam");
            builder.Property(e => e.AllowExamPreparation).HasColumnName("allowexampreparation");
        }
    }
}
