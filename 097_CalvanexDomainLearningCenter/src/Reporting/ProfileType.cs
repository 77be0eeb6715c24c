namespace Calvanex.Domain.LearningCenter.Reporting
{
    /// <summary>
    /// Which profiles a report covers: all of them, those with a primary exam only, or those that
    /// require a preliminary exam (the report filter's HasPreliminaryExam: null, false, true).
    /// </summary>
    public enum ProfileType
    {
        Both,
        Primary,
        Preliminary
    }
}
