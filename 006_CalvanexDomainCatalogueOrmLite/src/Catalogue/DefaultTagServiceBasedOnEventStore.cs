/*
 * Turns tag rename and tag removal into events. Each method opens its own database connection,
 * wraps it in an event store producer, writes one event to a fixed journal and then disposes the
 * connection. Nothing is read or checked first, and tag names are passed through unchanged.
 */
using ServiceStack.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.EventStore;
using JALNOTIX.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class DefaultTagServiceBasedOnEventStore : ITagService
    {
        private readonly IDbConnectionFactory _dbConnectionFactory;
        /// <summary>
        /// Both kinds of event are written to this one journal name.
        /// </summary>
        private const string monolitAppJournal = "calvanex-enterprise-monolit-app-inner-journal";

        public DefaultTagServiceBasedOnEventStore(IDbConnectionFactory dbConnectionFactory)
        {
            _dbConnectionFactory = dbConnectionFactory;
        }

        public void Rename(string oldTagName, string newTagName)
        {
            using (var dbConnection = _dbConnectionFactory.OpenDbConnection())
            {
                // The manual producer writes through the connection-backed producer, so it must be
                // used before the using block closes the connection.
                var eventStoreProvider = new DefaultEventStoreProducer(dbConnection);
                var producer = new DefaultManualEventStoreProducer(eventStoreProvider);

                producer.Produce<RenameProfileTagEvent>(EventType.RenameProfileTag, monolitAppJournal,
                    new RenameProfileTagEvent
                    {
                        OldTagName = oldTagName,
                        NewTagName = newTagName,
                        CalvanexNodeId = PContext.ExecutingModule.Context.NodeData.Id
                    });
            }
        }

        public void Remove(string tag)
        {
            using (var dbConnection = _dbConnectionFactory.OpenDbConnection())
            {
                var eventStoreProvider = new DefaultEventStoreProducer(dbConnection);
                var producer = new DefaultManualEventStoreProducer(eventStoreProvider);

                // Unlike a rename, the removal event carries no node id.
                producer.Produce<RemoveProfileTagEvent>(EventType.RemoveProfileTag, monolitAppJournal,
                    new RemoveProfileTagEvent
                    {
                        Tag = tag
                    });
            }
        }
    }
}
