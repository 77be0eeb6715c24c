/*
 * Entity Framework Core context for the event store that puts the events and offsets tables under
 * the CalvanexEventStore schema and registers their column mappings, which the producer and
 * consumer reach through Set<T>().
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.EventStore.Dal.EntityConfigurations;
using Calvanex.EventStore.Domain.Entities;

namespace Calvanex.EventStore.Dal;

public class CalvanexEventStoreDbContext : DbContext
{
    public CalvanexEventStoreDbContext(DbContextOptions<CalvanexEventStoreDbContext> options) : base(options) { }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // The consumer's raw SQL names the "CalvanexEventStore" schema directly, so both must
        // match.
        modelBuilder.HasDefaultSchema("CalvanexEventStore");
        modelBuilder.ApplyConfiguration(new EventConfiguration());
        modelBuilder.ApplyConfiguration(new OffsetConfiguration());
    }
}
