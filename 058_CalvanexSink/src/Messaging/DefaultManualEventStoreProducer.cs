using Newtonsoft.Json;
using Calvanex.EventStore;
using Calvanex.Sink.Domain;

namespace Calvanex.Sink.Messaging;

/// <summary>
/// Writes "&lt;type number&gt;event-type-separator&lt;json&gt;" to the Sink's journal, which the
/// supervisor and the web program read.
/// </summary>
public class DefaultManualEventStoreProducer : IManualEventStoreProducer
{
    public const string Journal = "calvanex-sink-journal";

    private readonly IEventStoreProducer _eventStoreProducer;

    public DefaultManualEventStoreProducer(IEventStoreProducer eventStoreProducer)
    {
        _eventStoreProducer = eventStoreProducer;
    }

    public Task ProduceAsync<T>(EventType type, T entity, CancellationToken cancellationToken = default)
    {
        return _eventStoreProducer.ProduceAsync(Journal, $"{(int) type}event-type-separator{JsonConvert.SerializeObject(entity)}", cancellationToken);
    }
}
