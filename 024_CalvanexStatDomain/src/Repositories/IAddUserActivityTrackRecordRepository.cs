/*
 * Contract for storing one tracked user-activity record asynchronously, with cancellation.
 */
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Domain.Repositories;

public interface IAddUserActivityTrackRecordRepository {

    Task AddAsync(UserActivityTrackRecord entity, CancellationToken cancellationToken);
}
