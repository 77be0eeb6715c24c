namespace Calvanex.Domain.LearningCenter.Interfaces
{
    /// <summary>
    /// Whether an employee must have a birthday (by the node's employee field settings).
    /// </summary>
    public interface IBirthdayRequirementProvider
    {
        bool IsBirthdayRequired();
    }
}
