/*
 * Consumer contract: subscribe to journals, read events in batches, then commit each handled event
 * to advance its offset.
 */
using Calvanex.EventStore.Domain.Entities;

namespace Calvanex.EventStore;

public interface IEventStoreConsumer
{
    Task SubscribeAsync(string identity, string journal, CancellationToken cancellationToken = default);

    Task<List<Event>> ConsumeAsync(int batchSize, CancellationToken cancellationToken = default);

    Task CommitAsync(Event @event, CancellationToken cancellationToken = default);
}
