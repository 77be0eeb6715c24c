/*
 * Contract for removing aggregated track records, taking only a cancellation token.
 */
namespace Calvanex.Stat.Domain.Services;

public interface IRemoveAggregatedUserActivityRecordsService {

    Task RemoveAggregatedAsync(CancellationToken cancellationToken);
}
