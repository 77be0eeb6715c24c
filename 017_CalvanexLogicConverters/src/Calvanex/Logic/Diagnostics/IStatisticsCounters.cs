using System.Collections.Generic;

namespace Calvanex.Logic.Diagnostics
{
    /// <summary>
    /// Represents a contract for diagnostic statistic counters.
    /// </summary>
    public interface IStatisticsCounters
    {
        /// <summary>
        /// Increment counter by name.
        /// </summary>
        /// <param name="counterName">Counter name.</param>
        int Increment(string counterName);

        /// <summary>
        /// Decrement counter by name.
        /// </summary>
        /// <param name="counterName">Counter name.</param>
        int Decrement(string counterName);

        /// <summary>
        /// Clear all counters.
        /// </summary>
        void Clear();

        /// <summary>
        /// Convert counters to string.
        /// </summary>
        string ToString();

        /// <summary>
        /// All counters values.
        /// </summary>
        IDictionary<string, int> Values { get; }
    }
}
