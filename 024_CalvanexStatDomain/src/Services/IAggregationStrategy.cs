namespace Calvanex.Stat.Domain.Services;

/// <summary>
/// One aggregation step for one tracked record.
/// </summary>
public interface IAggregationStrategy {

    Task AggregateAsync(CancellationToken cancellationToken);
}
