/*
 * Contract that applies one event, given by its type and raw payload, to stored state.
 */
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain;

public interface IEventStoreReducer
{
    Task ReduceAsync(EventType type, string payload, CancellationToken cancellationToken);
}
