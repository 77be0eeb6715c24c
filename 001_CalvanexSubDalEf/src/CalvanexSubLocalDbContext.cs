/*
 * EF Core context for the local store. Every mapped table is placed under one default schema. Four
 * entity configurations supply the mappings for queue items, generated course states, events and
 * unhandled events.
 */
using Microsoft.EntityFrameworkCore;
using DomainEntities = Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Dal.Ef;

public class CalvanexSubLocalDbContext : DbContext
{
    public const string SchemaName = "olimpsub";

    public CalvanexSubLocalDbContext(DbContextOptions<CalvanexSubLocalDbContext> options)
        : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Tables with no explicit schema go here. The initializer checks for this same schema name
        // before it runs the create script.
        modelBuilder.HasDefaultSchema(SchemaName);
        modelBuilder.ApplyConfiguration(new EntityConfigurations.CoursesUpdateQueueItemConfiguration());
        modelBuilder.ApplyConfiguration(new EntityConfigurations.CourseGeneratedStateConfiguration());
        modelBuilder.ApplyConfiguration(new EntityConfigurations.EventConfiguration());
        modelBuilder.ApplyConfiguration(new EntityConfigurations.UnhandledEventConfiguration());
    }
}
