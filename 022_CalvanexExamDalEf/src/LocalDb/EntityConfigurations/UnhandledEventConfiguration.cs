/*
 * Maps UnhandledEvent to the UnhandledEvents table and leaves its LastUpdated property unmapped,
 * so that value is never stored.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Dal.Ef.LocalDb.EntityConfigurations;

public class UnhandledEventConfiguration: IEntityTypeConfiguration<UnhandledEvent>
{
    public void Configure(EntityTypeBuilder<UnhandledEvent> builder)
    {
        builder.ToTable("UnhandledEvents");
        builder.Ignore(e => e.LastUpdated);
    }
}
