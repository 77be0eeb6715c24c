/*
 * Contract that picks the aggregation step for one record and hands it the run's repository.
 */
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Domain.Services;

public interface IAggregationStrategyFactory {

    IAggregationStrategy Make(
        UserActivityTrackRecord record,
        IUserActivityTrackRecordAggregationRepository repository
    );
}
