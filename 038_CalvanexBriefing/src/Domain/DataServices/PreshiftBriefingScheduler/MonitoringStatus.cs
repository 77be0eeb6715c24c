namespace Calvanex.Briefing.Domain.DataServices.PreshiftBriefingScheduler
{
    /// <summary>
    /// Preshift briefing state of a worker, used to pick the marker color.
    /// </summary>
    public enum MonitoringStatus
    {
        PassedToday,
        RequiredToPass,
        NotRequiredToPass,
        Expired
    }
}
