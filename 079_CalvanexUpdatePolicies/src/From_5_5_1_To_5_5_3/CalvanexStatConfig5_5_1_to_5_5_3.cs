/*
 * Carries data only, with no logic; a policy fills it with the service's settings. The names state
 * the units (minutes, milliseconds, days), so values must be given in those units.
 */
using System.Collections.Generic;

namespace Calvanex.UpdatePolicies.From_5_5_1_To_5_5_3
{
    /// <summary>
    /// The statistics service's appsettings.json as this policy rewrites it: the keys that service
    /// reads (connection, address, aggregation and removal settings, logging).
    /// </summary>
    public class CalvanexStatConfig5_5_1_to_5_5_3
    {
        /// <summary>
        /// Named connection strings, each a map entry from name to connection string.
        /// </summary>
        public Dictionary<string, string> ConnectionStrings { get; set; }

        public string URLS { get; set; }

        public int EmployeeActivityMaxDiffInMinutes { get; set; }

        public int AggregationBatchSize { get; set; }

        public int AggregationDelayInMilliseconds { get; set; }

        public bool IncludeDemoMouseMovementsHeatmapsBySourceAggregationStrategy { get; set; }

        public int AggregationEventDelayInMilliseconds { get; set; }

        public bool AllowAggregation { get; set; }

        public int RemoveAggregatedRecordsBatchSize { get; set; }

        public int RemoveAggregatedRecordsDelayInMilliseconds { get; set; }

        public int RemoveAggregatedRecordsIfWereMadeMoreThanDays { get; set; }

        public bool AllowRemoveAggregatedRecords { get; set; }

        public int RemoveAggregatedRecordsDelayInMinutes { get; set; }

        /// <summary>
        /// Logging sections keyed by name, each a map of setting to value, for example LogLevel
        /// mapping a category to its level.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> Logging { get; set; }
    }
}
