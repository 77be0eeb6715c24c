/*
 * Contract for fetching aggregated track records by batch size and removing them one record at a
 * time.
 */
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Domain.Repositories;

public interface IAggregatedUserActivityRecordRepository {

    Task<List<UserActivityTrackRecord>> FetchAggregatedAsync(int batchSize, CancellationToken cancellationToken);

    Task RemoveAsync(UserActivityTrackRecord entity, CancellationToken cancellationToken);

    void Clear();
}
