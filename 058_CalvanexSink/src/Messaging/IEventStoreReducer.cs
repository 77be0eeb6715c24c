/*
 * Handles a raw event payload of a given EventType, with cancellation support.
 */
using Calvanex.Sink.Domain;

namespace Calvanex.Sink.Messaging;

public interface IEventStoreReducer
{
    Task ReduceAsync(EventType type, string payload, CancellationToken cancellationToken);
}
