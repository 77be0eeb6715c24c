namespace Calvanex.Reporting
{
    /// <summary>
    /// Represents a type of report
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// Usual report type
        /// </summary>
        Report,

        /// <summary>
        /// Protocol report type
        /// </summary>
        Protocol
    }
}
