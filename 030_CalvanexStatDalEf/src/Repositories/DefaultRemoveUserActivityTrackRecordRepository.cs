/*
 * Deletes the user activity track records of one node whose timestamps fall inside a range. Both
 * ends of the range are inclusive.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Dal.Ef.Repositories
{
    public class DefaultRemoveUserActivityTrackRecordRepository : IRemoveUserActivityTrackRecordRepository
    {
        private readonly CalvanexStatLocalDbContext _dbContext;

        public DefaultRemoveUserActivityTrackRecordRepository(CalvanexStatLocalDbContext dbContext)
        {
            _dbContext = dbContext;
        }
        public async Task RemoveAsync(DateTime from, DateTime to, Guid nodeId, CancellationToken cancellationToken)
        {
            // ExecuteDeleteAsync issues one DELETE in the database without loading any entities,
            // so entities already tracked by this context are not updated.
            await _dbContext.Set<UserActivityTrackRecord>().Where(e => e.Timestamp >= from && e.Timestamp <= to && e.NodeId == nodeId).ExecuteDeleteAsync(cancellationToken);
            // The delete above is already applied, so this call only saves other changes that the
            // context has pending.
            await _dbContext.SaveChangesAsync(cancellationToken);
        }
    }
}
