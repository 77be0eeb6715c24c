/*
 * No-op strategy used for unhandled sources and unreadable payloads; under the default factory,
 * the commit decorator still flags such records aggregated.
 */
namespace Calvanex.Stat.Domain.Services.Implementations.Aggregation.Strategies;

public class EmptyAggregationStrategy
    : IAggregationStrategy {

    public Task AggregateAsync(CancellationToken cancellationToken) => Task.CompletedTask;
}
