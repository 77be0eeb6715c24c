namespace Calvanex.Domain.LearningCenter.Interfaces
{
    /// <summary>
    /// Whether an employee must have a SNILS (by the node's employee field settings).
    /// </summary>
    public interface ISnilsRequirementProvider
    {
        bool IsSnilsRequired();
    }
}
