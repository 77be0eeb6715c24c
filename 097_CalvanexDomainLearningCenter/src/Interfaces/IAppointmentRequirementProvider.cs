namespace Calvanex.Domain.LearningCenter.Interfaces
{
    /// <summary>
    /// Whether an employee must have an appointment (by the node's employee field settings).
    /// </summary>
    public interface IAppointmentRequirementProvider
    {
        bool IsAppointmentRequired();
    }
}
