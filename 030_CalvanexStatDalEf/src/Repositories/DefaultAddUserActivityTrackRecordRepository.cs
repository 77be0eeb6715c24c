/*
 * Adds one user activity record and saves it at once, so each call is a separate SaveChanges round
 * trip on the injected context.
 */
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Dal.Ef.Repositories;

public class DefaultAddUserActivityTrackRecordRepository : IAddUserActivityTrackRecordRepository
{
    private readonly CalvanexStatLocalDbContext _dbContext;

    public DefaultAddUserActivityTrackRecordRepository(CalvanexStatLocalDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task AddAsync(UserActivityTrackRecord entity, CancellationToken cancellationToken)
    {
        await _dbContext.Set<UserActivityTrackRecord>().AddAsync(entity, cancellationToken);

        // Any other pending changes tracked by the same context are saved together with this
        // record.
        await _dbContext.SaveChangesAsync(cancellationToken);
    }
}
