/*
 * Runs the wrapped strategy, then marks the record aggregated, updates it and commits through the
 * shared repository.
 */
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Domain.Services.Implementations.Aggregation.Strategies;

public class CommitAggregationStrategyDecorator
    : IAggregationStrategy {

    private readonly UserActivityTrackRecord _record;
    private readonly IAggregationStrategy _aggregationStrategy;
    private readonly IUserActivityTrackRecordAggregationRepository _repository;

    public CommitAggregationStrategyDecorator(
        IAggregationStrategy aggregationStrategy,
        UserActivityTrackRecord record,
        IUserActivityTrackRecordAggregationRepository repository
    ) {

        _aggregationStrategy = aggregationStrategy;
        _record = record;
        _repository = repository;
    }

    public async Task AggregateAsync(CancellationToken cancellationToken) {

        // If the inner strategy throws, the record is never flagged and no commit happens here.
        await _aggregationStrategy.AggregateAsync(cancellationToken);

        _record.IsAggregated = true;

        _repository.Update(_record);

        // One commit per record, issued only after the flag is set.
        await _repository.CommitAsync(cancellationToken);
    }
}
