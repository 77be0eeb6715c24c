/*
 * Deletes aggregated track records older than the configured number of days, in batches of the
 * configured size. Records are checked one at a time with an optional pause before each, and the
 * repository is cleared after every batch. The run stops when a fetch returns nothing, when a
 * batch deletes nothing or when cancellation is requested between batches.
 */
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Domain.Services.Implementations;

public class DefaultRemoveAggregatedUserActivityRecordsService
    : IRemoveAggregatedUserActivityRecordsService {

    private readonly IAggregatedUserActivityRecordRepository _repository;
    private readonly IStatConfiguration _configuration;

    public DefaultRemoveAggregatedUserActivityRecordsService(
        IAggregatedUserActivityRecordRepository repository,
        IStatConfiguration configuration
    ) {
        _repository = repository;
        _configuration = configuration;
    }

    public async Task RemoveAggregatedAsync(CancellationToken cancellationToken) {

        while(!cancellationToken.IsCancellationRequested) {

            var records = await _repository.FetchAggregatedAsync(
                _configuration.RemoveAggregatedRecordsBatchSize,
                cancellationToken
            );

            if(!records.Any())
                break;

            // The cutoff is today's UTC date, taken once per batch.
            var now = DateTime.UtcNow.Date;

            var removedCount = 0;

            foreach(var record in records) {

                if(_configuration.RemoveAggregatedRecordsDelayInMilliseconds > 0)
                    await Task.Delay(_configuration.RemoveAggregatedRecordsDelayInMilliseconds, cancellationToken);

                var recordUtcTimestampDate = record.UtcTimestamp;

                // Example: with 30 days of retention, a record made 31 days before today's UTC
                // date shifts to yesterday and is removed. One made exactly 30 days before shifts
                // to today and is kept.
                recordUtcTimestampDate = recordUtcTimestampDate.AddDays(_configuration.RemoveAggregatedRecordsIfWereMadeMoreThanDays);

                // The comparison uses whole dates, so the time of day on the record does not
                // matter.
                if(recordUtcTimestampDate.Date < now) {

                    await _repository.RemoveAsync(record, cancellationToken);

                    removedCount++;
                }
            }

            _repository.Clear();

            // Ending when nothing was removed stops the loop once a batch holds only records
            // inside the retention window. Those records are left unchanged and could otherwise be
            // fetched again endlessly.
            if(removedCount == 0)
                break;
        }
    }
}
