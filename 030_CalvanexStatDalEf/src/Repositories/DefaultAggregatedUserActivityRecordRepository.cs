/*
 * Supports draining records already marked aggregated. FetchAggregatedAsync returns a tracked
 * batch in Id order, RemoveAsync deletes one such entity and saves, and Clear empties the change
 * tracker between batches so tracked entities do not pile up.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Dal.Ef.Repositories;

public class DefaultAggregatedUserActivityRecordRepository : IAggregatedUserActivityRecordRepository
{
    private readonly CalvanexStatLocalDbContext _dbContext;

    public DefaultAggregatedUserActivityRecordRepository(CalvanexStatLocalDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    /// <summary>
    /// Ordering by Id makes each batch start from the lowest remaining Id; results are tracked,
    /// which RemoveAsync needs to delete them.
    /// </summary>
    public Task<List<UserActivityTrackRecord>> FetchAggregatedAsync(int batchSize, CancellationToken cancellationToken)
    {
        return _dbContext.Set<UserActivityTrackRecord>()
            .Where(e => e.IsAggregated)
            .OrderBy(e => e.Id)
            .Take(batchSize)
            .ToListAsync(cancellationToken);
    }

    public Task RemoveAsync(UserActivityTrackRecord entity, CancellationToken cancellationToken)
    {
        _dbContext.Set<UserActivityTrackRecord>().Remove(entity);
        return _dbContext.SaveChangesAsync(cancellationToken);
    }

    /// <summary>
    /// Detaches every tracked entity, including any with unsaved changes, so those changes are
    /// dropped.
    /// </summary>
    public void Clear()
    {
        _dbContext.ChangeTracker.Clear();    
    }
}
