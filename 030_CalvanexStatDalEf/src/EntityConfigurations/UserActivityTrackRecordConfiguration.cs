/*
 * Points EF Core's UserActivityTrackRecord entity at the UserActivityTrackRecords table, the rows
 * the aggregation repository reads in batches and updates.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Dal.Ef.EntityConfigurations;

internal class UserActivityTrackRecordConfiguration : IEntityTypeConfiguration<UserActivityTrackRecord>
{
    public void Configure(EntityTypeBuilder<UserActivityTrackRecord> builder)
        => builder.ToTable("UserActivityTrackRecords");
}
