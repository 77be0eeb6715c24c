using Newtonsoft.Json;

namespace Calvanex.Exam.Domain.Entities;

/// <summary>
/// An event queued locally for the event store. Content is "&lt;EventType&gt;event-type-separator&lt;JSON
/// payload&gt;", the form the event-store consumers split; Seq orders the queue.
/// </summary>
public class Event : Entity<int>
{
    public const string TypeSeparator = "event-type-separator";

    public string Content { get; set; }

    public long Seq { get; set; }

    public static Event Create(EventType type, object payload)
        => new()
        {
            CreatedBy = DateTime.Now,
            Seq = EventQueueSequence.Increment(),
            Content = type + TypeSeparator + JsonConvert.SerializeObject(payload)
        };
}
