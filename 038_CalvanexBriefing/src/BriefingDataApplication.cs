namespace Calvanex.Briefing
{
    /// <summary>
    /// Names shared by the briefing data contracts.
    /// </summary>
    public static class BriefingDataApplication
    {
        /// <summary>
        /// XML namespace of the briefing data contracts (the data contract default for this namespace).
        /// </summary>
        public const string RestHeader = "http://schemas.datacontract.org/2004/07/Calvanex.Briefing";
    }
}
