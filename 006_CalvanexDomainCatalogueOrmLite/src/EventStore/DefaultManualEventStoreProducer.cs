/*
 * Wraps an event producer so that a typed entity is stored as its numeric event type, a literal
 * separator and the entity's JSON.
 */
using ServiceStack.Text;
using JALNOTIX.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.EventStore
{
    public class DefaultManualEventStoreProducer : IManualEventStoreProducer
    {
        readonly IEventStoreProducer _eventStoreProducer;

        public DefaultManualEventStoreProducer(IEventStoreProducer eventStoreProducer)
        {
            _eventStoreProducer = eventStoreProducer;
        }

        public void Produce<T>(EventType type, string journal, T entity)
        {
            // E.g. type value 3 with entity {"A":1} gives 3event-type-separator{"A":1}; readers
            // must split on that exact text.
            _eventStoreProducer.Produce(journal, string.Format("{0}event-type-separator{1}", (int) type, JsonSerializer.SerializeToString(entity)));
        }
    }
}
