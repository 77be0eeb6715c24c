/*
 * Builds the EF Core model for the local statistics database by applying each entity mapping from
 * its own configuration class and placing tables in one default schema. The schema name constant
 * is also formatted into the initializer's existence checks.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Stat.Dal.Ef.EntityConfigurations;
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Dal.Ef;

public class CalvanexStatLocalDbContext : DbContext
{
    public const string SchemaName = "olimpstat";

    public CalvanexStatLocalDbContext(DbContextOptions<CalvanexStatLocalDbContext> options)
        : base(options)
    {
    }

    protected override void
        OnModelCreating(ModelBuilder modelBuilder)
    {
        // Tables without an explicit schema go into this schema; the initializer's view and index
        // SQL write the schema name literally, so those statements stay in step only while this
        // value is unchanged.
        modelBuilder.HasDefaultSchema(SchemaName);
        modelBuilder.ApplyConfiguration(new UserActivityTrackRecordConfiguration());
        modelBuilder.ApplyConfiguration(new EmployeeActivityByCoursesConfiguration());
        modelBuilder.ApplyConfiguration(new EmployeeActivityByTopicsConfiguration());
        modelBuilder.ApplyConfiguration(new MaterialConfiguration());
        modelBuilder.ApplyConfiguration(new TopicConfiguration());
        modelBuilder.ApplyConfiguration(new DemoMouseMovementsHeatmapBySourceConfiguration());
        modelBuilder.ApplyConfiguration(new LatestVersionMaterialsConfiguration());
    }
}
