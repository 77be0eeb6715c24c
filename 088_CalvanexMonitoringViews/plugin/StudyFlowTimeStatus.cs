namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The time status filter of the study flow's employee table (its values are not in the checkout).
    /// </summary>
    public enum StudyFlowTimeStatus
    {
    }
}
