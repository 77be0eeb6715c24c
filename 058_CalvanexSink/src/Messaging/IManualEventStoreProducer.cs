/*
 * Publishes an entity of any type as an event of the given EventType.
 */
using Calvanex.Sink.Domain;

namespace Calvanex.Sink.Messaging;

public interface IManualEventStoreProducer
{
    Task ProduceAsync<T>(EventType type, T entity, CancellationToken cancellationToken = default);
}
