/*
 * Publishes a typed entity with an EventType to a named journal.
 */
using JALNOTIX.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.EventStore
{
    public interface IManualEventStoreProducer
    {
        void Produce<T>(EventType type, string journal, T entity);
    }
}
