/*
 * Holds configuration key names and their default values for the aggregation and removal settings
 * of the statistics service.
 */
namespace Calvanex.Stat.Configuration;

public static class Consts
{
    /// <summary>
    /// Each key constant holds its own identifier through nameof, so renaming a constant also
    /// changes the key string it holds.
    /// </summary>
    public const string DefaultConnection = nameof(DefaultConnection);

    public const string EmployeeActivityMaxDiffInMinutes = nameof(EmployeeActivityMaxDiffInMinutes);
    public const string AggregationBatchSize= nameof(AggregationBatchSize);
    public const string AggregationDelayInMilliseconds= nameof(AggregationDelayInMilliseconds);
    public const string IncludeDemoMouseMovementsHeatmapsBySourceAggregationStrategy = nameof(IncludeDemoMouseMovementsHeatmapsBySourceAggregationStrategy);
    public const string AggregationEventDelayInMilliseconds= nameof(AggregationEventDelayInMilliseconds);
    public const string AllowAggregation= nameof(AllowAggregation);
    public const string RemoveAggregatedRecordsBatchSize = nameof(RemoveAggregatedRecordsBatchSize);
    public const string RemoveAggregatedRecordsDelayInMilliseconds = nameof(RemoveAggregatedRecordsDelayInMilliseconds);
    public const string RemoveAggregatedRecordsIfWereMadeMoreThanDays = nameof(RemoveAggregatedRecordsIfWereMadeMoreThanDays);
    public const string AllowRemoveAggregatedRecords = nameof(AllowRemoveAggregatedRecords);
    public const string RemoveAggregatedRecordsDelayInMinutes = nameof(RemoveAggregatedRecordsDelayInMinutes);

    public const bool AllowAggregationDefault = true;
    public const int AggregationBatchSizeDefault = 100;
    public const int AggregationDelayInMillisecondsDefault = 5000;
    public const int AggregationEventDelayInMillisecondsDefault = 50;
    /// <summary>
    /// This is a double count of minutes, matching the double parameter that
    /// DefaultStatConfiguration converts to a TimeSpan; 30 would become 00:30:00.
    /// </summary>
    public const double EmployeeActivityMaxDiffInMinutesDefault = 30;
    public const bool IncludeDemoMouseMovementsHeatmapsBySourceAggregationStrategyDefault = false;

    public const bool AllowRemoveAggregatedRecordsDefault = true;
    public const int RemoveAggregatedRecordsBatchSizeDefault = 100;
    /// <summary>
    /// This delay is in milliseconds, unlike the minute-based removal delay below, so the two
    /// removal delays must not be confused.
    /// </summary>
    public const int RemoveAggregatedRecordsDelayInMillisecondsDefault = 100;
    public const int RemoveAggregatedRecordsIfWereMadeMoreThanDaysDefault = 30;
    /// <summary>
    /// 1 * 60 gives 60 minutes, which is one hour when the removal background service uses this
    /// value as its delay.
    /// </summary>
    public const int RemoveAggregatedRecordsDelayInMinutesDefault = 1 * 60;
}
