namespace Calvanex.Supervisor.Domain.Entities
{
    /// <summary>
    /// Event types read from the journals; the name is the prefix of an event's content.
    /// </summary>
    public enum EventType
    {
        RestartRequest
    }
}
