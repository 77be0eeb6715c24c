/*
 * Maps Attempt to the Attempts table and requires its material, node and exam-setting columns. It
 * ties each attempt to one employee and to exactly one questions dump, which points back through
 * Attepmt.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Dal.Ef.LocalDb.EntityConfigurations;

internal class AttemptConfiguration: IEntityTypeConfiguration<Attempt>
{
    public void Configure(EntityTypeBuilder<Attempt> builder)
    {
        builder.ToTable("Attempts");
        builder.Property(e => e.CreatedBy).IsRequired();
        builder.Property(e => e.MaterialId).IsRequired();
        builder.Property(e => e.MaterialFilepath).IsRequired();
        builder.Property(e => e.MaterialName).IsRequired();
        builder.Property(e => e.MinimalisticTicketQuestionsDump).IsRequired();
        // WithMany has no argument, so Employee exposes no collection of attempts, and the
        // relation can be followed only from the attempt side.
        builder.HasOne(e => e.Employee)
            .WithMany()
            .IsRequired();
        builder.HasOne(e => e.TicketQuestionsDump)
            .WithOne(e => e.Attepmt)
            .IsRequired();

        builder.Property(e => e.NavigationAllowed).IsRequired();
        builder.Property(e => e.ShuffleAnswers).IsRequired();
        builder.Property(e => e.TimeLimitType).IsRequired();
        builder.Property(e => e.MaxErrors).IsRequired();
        builder.Property(e => e.QuestionsCount).IsRequired();
        builder.Property(e => e.CalvanexNodeName).IsRequired();
        
        // This composite index is not unique. Because EmployeeId comes first, it also serves
        // queries that filter by employee alone.
        builder.HasIndex(e => new { e.EmployeeId, e.MaterialId });
    }
}
