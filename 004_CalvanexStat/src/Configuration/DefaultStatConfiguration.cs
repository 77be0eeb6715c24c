/*
 * Holds the statistics settings as immutable values that are set once in the constructor and
 * exposed through IStatConfiguration.
 */
using Calvanex.Stat.Domain;
using System;

namespace Calvanex.Stat.Configuration;

public class DefaultStatConfiguration : IStatConfiguration
{
    /// <summary>
    /// All eleven arguments are positional, and several neighbouring ones are ints, so a caller
    /// that swaps two of them still compiles; callers must keep this exact order. Values are stored
    /// without validation, so zero or negative numbers pass through unchanged.
    /// </summary>
    public DefaultStatConfiguration(
        double employeeActivityMaxDiffInMinutes,
        int aggregationBatchSize,
        int aggregationDelayInMilliseconds,
        bool includeDemoMouseMovementsHeatmapsBySourceAggregationStrategy,
        int aggregationEventDelayInMilliseconds,
        bool allowAggregation, 
        int removeAggregatedRecordsBatchSize, 
        int removeAggregatedRecordsDelayInMilliseconds, 
        int removeAggregatedRecordsIfWereMadeMoreThanDays, 
        bool allowRemoveAggregatedRecords, 
        int removeAggregatedRecordsDelayInMinutes)
    {
        AggregationBatchSize = aggregationBatchSize;
        AggregationDelayInMilliseconds = aggregationDelayInMilliseconds;
        IncludeDemoMouseMovementsHeatmapsBySourceAggregationStrategy =
            includeDemoMouseMovementsHeatmapsBySourceAggregationStrategy;
        AggregationEventDelayInMilliseconds = aggregationEventDelayInMilliseconds;
        // This is the only value that is converted: a double of minutes becomes a TimeSpan, so 30
        // gives 00:30:00 and 1.5 gives 00:01:30. The property keeps its Minutes name even though
        // it holds a TimeSpan.
        EmployeeActivityMaxDiffInMinutes = TimeSpan.FromMinutes(employeeActivityMaxDiffInMinutes);
        AllowAggregation = allowAggregation;
        RemoveAggregatedRecordsBatchSize = removeAggregatedRecordsBatchSize;
        RemoveAggregatedRecordsDelayInMilliseconds = removeAggregatedRecordsDelayInMilliseconds;
        RemoveAggregatedRecordsIfWereMadeMoreThanDays = removeAggregatedRecordsIfWereMadeMoreThanDays;
        AllowRemoveAggregatedRecords = allowRemoveAggregatedRecords;
        RemoveAggregatedRecordsDelayInMinutes = removeAggregatedRecordsDelayInMinutes;
    }

    public TimeSpan EmployeeActivityMaxDiffInMinutes { get; }
    public int AggregationBatchSize { get; }
    public int AggregationDelayInMilliseconds { get; }
    public int AggregationEventDelayInMilliseconds { get; }
    public bool IncludeDemoMouseMovementsHeatmapsBySourceAggregationStrategy { get; }
    public bool AllowAggregation { get; }
    public int RemoveAggregatedRecordsBatchSize { get; }
    /// <summary>
    /// This one is in milliseconds, unlike RemoveAggregatedRecordsDelayInMinutes; the removal
    /// background service reads only the minutes value.
    /// </summary>
    public int RemoveAggregatedRecordsDelayInMilliseconds { get; }
    public int RemoveAggregatedRecordsIfWereMadeMoreThanDays { get; }
    public bool AllowRemoveAggregatedRecords { get; }
    public int RemoveAggregatedRecordsDelayInMinutes { get; }
}
