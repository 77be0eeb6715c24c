/*
 * Contract for removing track records between two timestamps for one node.
 */
namespace Calvanex.Stat.Domain.Repositories;

public interface IRemoveUserActivityTrackRecordRepository {

    Task RemoveAsync(DateTime from, DateTime to, Guid nodeId, CancellationToken cancellationToken);
}
