/*
 * Maps TicketQuestionsDump to its own table with required creator and Questions columns. Its
 * one-to-one link to an attempt is set up on the Attempt side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Dal.Ef.LocalDb.EntityConfigurations;

internal class TicketQuestionsDumpConfiguration: IEntityTypeConfiguration<TicketQuestionsDump>
{
    public void Configure(EntityTypeBuilder<TicketQuestionsDump> builder)
    {
        builder.ToTable("TicketQuestionsDumps");
        builder.Property(e => e.CreatedBy).IsRequired();
        builder.Property(e => e.Questions).IsRequired();
    }
}
