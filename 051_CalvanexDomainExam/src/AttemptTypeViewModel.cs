namespace Calvanex.Domain.Exam
{
    /// <summary>
    /// The attempt types the report filter offers; each names the AttemptType member it stands for.
    /// </summary>
    public enum AttemptTypeViewModel
    {
        Exam,
        ProfTrening,
        PracticalTask
    }
}
