namespace Calvanex.Supervisor.Domain.Entities
{
    /// <summary>
    /// The security log events the supervisor writes; the values are those of the catalogue's
    /// security event types (sortorder).
    /// </summary>
    public enum SecurityEventType
    {
        ServiceStart = 100,
        ServiceStop = 110
    }
}
