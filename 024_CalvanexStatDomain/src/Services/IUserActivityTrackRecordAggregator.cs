/*
 * Contract for running the aggregation of track records, taking only a cancellation token.
 */
namespace Calvanex.Stat.Domain.Services;

public interface IUserActivityTrackRecordAggregator {

    Task AggregateAsync(CancellationToken cancellationToken);
}
