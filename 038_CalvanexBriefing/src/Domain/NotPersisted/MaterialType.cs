namespace Calvanex.Briefing.Domain.NotPersisted
{
    /// <summary>
    /// Kind of a briefing-side material or result (MaterialModel, MaterialTypeExtensions.ToFriendlyString).
    /// </summary>
    public enum MaterialType
    {
        PrimaryBriefing,
        RepeatedBriefing,
        UnscheduledBriefing,
        DirectedBriefing,
        Instruction,
        Incident,
        Document,
        Exam
    }
}
