/*
 * Settings read by aggregation and cleanup: batch sizes, delays, feature switches, the retention
 * period in days and the cap on time counted per record.
 */
using Calvanex.Stat.Domain.Services.Implementations;

namespace Calvanex.Stat.Domain;

public interface IStatConfiguration {

    /// <summary>
    /// Despite its name this is a TimeSpan, and each record's counted interval is clamped to it.
    /// </summary>
    TimeSpan EmployeeActivityMaxDiffInMinutes { get; }

    int AggregationBatchSize { get; }

    int AggregationDelayInMilliseconds { get; }

    int AggregationEventDelayInMilliseconds { get; }

    bool IncludeDemoMouseMovementsHeatmapsBySourceAggregationStrategy { get; }

    bool AllowAggregation { get; }

    int RemoveAggregatedRecordsBatchSize { get; }

    int RemoveAggregatedRecordsDelayInMilliseconds { get; }

    int RemoveAggregatedRecordsIfWereMadeMoreThanDays { get; }

    bool AllowRemoveAggregatedRecords { get; }

    int RemoveAggregatedRecordsDelayInMinutes { get; }
}
