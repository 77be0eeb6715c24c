/*
 * Drains unaggregated track records in batches until a fetch returns none or cancellation is
 * requested. Each record gets its own strategy chain from the factory, and the chains run one at a
 * time with an optional pause before each. Every chain shares this single repository instance,
 * which is cleared after each batch.
 */
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Domain.Services.Implementations.Aggregation;

public class DefaultUserActivityTrackRecordAggregator
    : IUserActivityTrackRecordAggregator {

    private readonly IUserActivityTrackRecordAggregationRepository _repository;
    private readonly IAggregationStrategyFactory _aggregationStrategyFactory;
    private readonly IStatConfiguration _configuration;

    public DefaultUserActivityTrackRecordAggregator(
        IUserActivityTrackRecordAggregationRepository repository,
        IAggregationStrategyFactory aggregationStrategyFactory,
        IStatConfiguration configuration
    ) {

        _repository = repository;
        _aggregationStrategyFactory = aggregationStrategyFactory;
        _configuration = configuration;
    }

    public async Task AggregateAsync(CancellationToken cancellationToken) {

        while(!cancellationToken.IsCancellationRequested) {

            // With the default factory, each processed record is flagged and committed as
            // aggregated, which lets the next fetch move on to fresh records.
            var records = await _repository.FetchUnAggregatedAsync(
                _configuration.AggregationBatchSize,
                cancellationToken
            );

            // An empty batch ends the run. A cancellation between batches also ends it quietly,
            // whereas Task.Delay throws when the token is cancelled during a pause.
            if(!records.Any())
                break;

            foreach(var record in records) {

                if(_configuration.AggregationEventDelayInMilliseconds > 0)
                    await Task.Delay(_configuration.AggregationEventDelayInMilliseconds, cancellationToken);

                var strategy = _aggregationStrategyFactory.Make(record, _repository);

                // Strategies run in sequence; an exception propagates out and stops the loop
                // before Clear is reached.
                await strategy.AggregateAsync(cancellationToken);
            }

            // Clear runs once per batch, after all of its records are processed.
            _repository.Clear();
        }
    }
}
