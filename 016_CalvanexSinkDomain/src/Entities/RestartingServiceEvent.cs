namespace Calvanex.Sink.Domain.Entities
{
    /// <summary>
    /// Asks the supervisor to restart the named service.
    /// </summary>
    public class RestartingServiceEvent
    {
        public RestartingServiceEvent(string serviceName)
        {
            ServiceName = serviceName;
        }

        public string ServiceName { get; }
    }
}
