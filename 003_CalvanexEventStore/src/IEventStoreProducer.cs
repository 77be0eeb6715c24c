/*
 * Contract for appending text content to a named journal.
 */
namespace Calvanex.EventStore;

public interface IEventStoreProducer
{
    Task ProduceAsync(string journal, string content, CancellationToken cancellationToken = default);
}
