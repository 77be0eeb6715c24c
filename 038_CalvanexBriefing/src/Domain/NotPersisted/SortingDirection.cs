namespace Calvanex.Briefing.Domain.NotPersisted
{
    /// <summary>
    /// Order of the journal rows (JournalGeneratorData).
    /// </summary>
    public enum SortingDirection
    {
        Ascending,
        Descending
    }
}
