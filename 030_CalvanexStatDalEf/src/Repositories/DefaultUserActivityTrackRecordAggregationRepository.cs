/*
 * Gives an aggregation job EF Core access to the statistics store: it reads batches of
 * unaggregated track records, looks up existing per-day activity rows, materials, topics and
 * heatmaps, and stages inserts or updates. Nothing reaches the database until CommitAsync calls
 * SaveChangesAsync, and Clear detaches every tracked entity, so staged changes must be committed
 * before Clear.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Dal.Ef.Repositories;

public class DefaultUserActivityTrackRecordAggregationRepository : IUserActivityTrackRecordAggregationRepository
{
    private readonly CalvanexStatLocalDbContext _dbContext;

    public DefaultUserActivityTrackRecordAggregationRepository(CalvanexStatLocalDbContext dbContext)
        => _dbContext = dbContext;

    /// <summary>
    /// Ordering by Id before Take makes each batch the lowest-Id unaggregated records, so once a
    /// caller marks them aggregated and commits, the next call returns the following batch; a
    /// batchSize of 0 yields an empty list.
    /// </summary>
    public Task<List<UserActivityTrackRecord>> FetchUnAggregatedAsync(
        int batchSize,
        CancellationToken cancellationToken)
        => _dbContext.Set<UserActivityTrackRecord>()
            .Where(e => !e.IsAggregated)
            .OrderBy(e => e.Id)
            .Take(batchSize)
            .ToListAsync(cancellationToken);

    /// <summary>
    /// Only the date part of Timestamp is compared, so any two times on the same day match one row;
    /// Include loads Material so callers can read it without another query.
    /// </summary>
    public Task<EmployeeActivityByCourses?> FetchActivityByCoursesAsync(
        Guid employeeId,
        Guid materialId,
        int materialVersion,
        EmployeeActivityByCoursesType type,
        DateTime timestamp,
        Guid nodeId,
        CancellationToken cancellationToken)
        => _dbContext.Set<EmployeeActivityByCourses>()
            .Where(e =>
                e.EmployeeId == employeeId &&
                e.Material.Identity == materialId && e.Material.Version == materialVersion &&
                e.Type == type &&
                e.Timestamp.Date == timestamp.Date &&
                e.NodeId == nodeId)
            .Include(e => e.Material)
            .FirstOrDefaultAsync(cancellationToken);

    public Task<Material?> FetchMaterialAsync(
        Guid materialId,
        int materialVersion,
        CancellationToken cancellationToken)
        => _dbContext.Set<Material>()
            .Where(e => e.Identity == materialId && e.Version == materialVersion)
            .FirstOrDefaultAsync(cancellationToken);

    public Task<Topic?> FetchTopicAsync(
        string topicName,
        int topicNumber,
        CancellationToken cancellationToken)
        => _dbContext.Set<Topic>()
            .Where(e => e.Name == topicName && e.Number == topicNumber)
            .FirstOrDefaultAsync(cancellationToken);

    /// <summary>
    /// Same per-day matching as FetchActivityByCoursesAsync, with the topic found by name and
    /// number; Material and Topic are not included, so those navigations stay unloaded unless
    /// already tracked.
    /// </summary>
    public Task<EmployeeActivityByTopics?> FetchActivityByTopicsAsync(
        Guid employeeId,
        Guid materialId,
        int materialVersion,
        string topicName,
        int topicNumber,
        DateTime timestamp,
        Guid nodeId,
        CancellationToken cancellationToken)
        => _dbContext.Set<EmployeeActivityByTopics>()
            .Where(e =>
                e.EmployeeId == employeeId &&
                e.Material.Identity == materialId && e.Material.Version == materialVersion &&
                e.Topic.Name == topicName && e.Topic.Number == topicNumber &&
                e.Timestamp.Date == timestamp.Date &&
                e.NodeId == nodeId)
            .FirstOrDefaultAsync(cancellationToken);

    /// <summary>
    /// When several heatmaps share source, window size and node, the one with the highest Id is
    /// returned.
    /// </summary>
    public Task<DemoMouseMovementsHeatmapBySource?> FetchDemoMouseMovementsHeatmapBySourceAsync(
        UserActivitySource source,
        int windowsHeight,
        int windowsWidth,
        Guid nodeId,
        CancellationToken cancellationToken)
        => _dbContext.Set<DemoMouseMovementsHeatmapBySource>()
            .Where(e => e.Source == source && e.WindowsHeight == windowsHeight && e.WindowsWidth == windowsWidth &&
                        e.NodeId == nodeId)
            .OrderByDescending(e => e.Id)
            .FirstOrDefaultAsync(cancellationToken);

    public void Update(UserActivityTrackRecord entity)
    {
        // Both local and UTC times are stamped before Update marks every property modified for the
        // next commit.
        entity.LastUpdated = DateTime.Now;
        entity.UtcLastUpdated = DateTime.UtcNow;

        _dbContext.Set<UserActivityTrackRecord>().Update(entity);
    }

    public async ValueTask SaveAsync<TEntity>(TEntity entity, CancellationToken cancellationToken)
        where TEntity : Entity<long>
    {
        var set = _dbContext.Set<TEntity>();
        // A positive Id means the row already exists, so it is stamped and updated; an Id of zero
        // or less means a new row, added without the update timestamps.
        if (entity.Id > 0)
        {
            entity.LastUpdated = DateTime.Now;
            entity.UtcLastUpdated = DateTime.UtcNow;

            set.Update(entity);
            return;
        }

        await set.AddAsync(entity, cancellationToken);
    }

    public Task CommitAsync(CancellationToken cancellationToken)
        => _dbContext.SaveChangesAsync(cancellationToken);

    /// <summary>
    /// Discards all tracked entities, including changes not yet committed.
    /// </summary>
    public void Clear()
        => _dbContext.ChangeTracker.Clear();
}
