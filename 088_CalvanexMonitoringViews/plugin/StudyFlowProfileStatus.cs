namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The profile status filter of the study flow's employee table (its values are not in the checkout).
    /// </summary>
    public enum StudyFlowProfileStatus
    {
    }
}
