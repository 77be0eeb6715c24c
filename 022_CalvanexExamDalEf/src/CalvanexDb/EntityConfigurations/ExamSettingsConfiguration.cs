/*
 * Maps the ExamSettings value object onto the examsettings table and names each column explicitly,
 * since several differ in wording from the property, such as ShuffleAnswers stored in
 * randomanswersorder.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Exam.Domain.ValueObjects;
using System;

namespace Calvanex.Exam.Dal.Ef.CalvanexDb.EntityConfigurations
{
    /// <summary>
    /// Конфигурация объекта Параметры экзамена материала
    /// </summary>
    public class ExamSettingsConfiguration : IEntityTypeConfiguration<ExamSettings>
    {
        /// <inheritdoc/>
        public void Configure(EntityTypeBuilder<ExamSettings> builder)
        {
            builder.ToTable("examsettings");
            builder.Property(e => e.Id).HasColumnName("id");
            builder.Property(e => e.TimeLimit).HasColumnName("examtimelimit");
            builder.Property(e => e.ShuffleAnswers).HasColumnName("randomanswersorder");
            builder.Property(e => e.NavigationAllowed).HasColumnName("allownavigatequestions");
            builder.Property(e => e.ResponsibleForExam).HasColumnName("responsibleforexam");
            builder.Property(e => e.IsSimultaneousexamAndPreparationAllowed)
                .HasColumnName("issimultaneousexamandpreparationallowed");
            // The time-limit kind is stored as the enum member's name and parsed back
            // case-sensitively with Enum.Parse. A column value that matches no member throws
            // ArgumentException when the row is read.
            builder
                .Property(e => e.TimeLimitType)
                .HasColumnName("examtimerestriction")
                .HasConversion(v => v.ToString(),
                    v => (ExamTimeLimit)Enum.Parse(typeof(ExamTimeLimit), v));
        }
    }
}
