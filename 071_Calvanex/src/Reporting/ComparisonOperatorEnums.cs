using System;

namespace Calvanex.Reporting
{
    /// <summary>
    /// String comparison operators
    /// </summary>
    public enum StringComparisonOperator
    {
        /// <summary>
        /// x contains y
        /// </summary>
        Contains,

        /// <summary>
        /// x equals y
        /// </summary>
        Equals,

        /// <summary>
        /// x starts with y
        /// </summary>
        StartsWith,
    }

    /// <summary>
    /// DateTime comparison operators
    /// </summary>
    public enum DateTimeComparisonOperator
    {
        /// <summary>
        /// x == y
        /// </summary>
        Equals,

        /// <summary>
        /// x less or equal y
        /// </summary>
        LessThanOrEqual,

        /// <summary>
        /// x greater or equal y
        /// </summary>
        GreaterThanOrEqual,

        /// <summary>
        /// x less than y
        /// </summary>
        LessThan,

        /// <summary>
        /// x greater than y
        /// </summary>
        GreaterThan,

        /// <summary>
        /// x != y
        /// </summary>
        NotEquals
    }
}
