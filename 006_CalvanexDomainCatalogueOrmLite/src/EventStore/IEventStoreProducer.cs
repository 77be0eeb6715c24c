/*
 * Publishes string content to a named event store journal.
 */
using JALNOTIX.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.EventStore
{
    public interface IEventStoreProducer
    {
        void Produce(string journal, string content);
    }
}
