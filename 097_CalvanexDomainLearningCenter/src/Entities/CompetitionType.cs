namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// The kind of a competition (the competition settings' Type): a common one, with synchronous
    /// answers, or on an exam.
    /// </summary>
    public enum CompetitionType
    {
        Default,
        SyncCompetition,
        ExamCompetition
    }
}
