namespace Calvanex.Supervisor.Domain.Entities.Events
{
    /// <summary>
    /// Payload of a RestartRequest event: the name of the node or service to restart.
    /// </summary>
    public class RestartRequest
    {
        public string ServiceName { get; set; }
    }
}
