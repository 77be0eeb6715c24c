/*
 * Checks the event store on tables created in the shared Database schema. The constructor runs the
 * event-store initializer without createNew for every test, which must leave existing events in
 * place. A producer appends content to named journals. A consumer subscribes under an identity to
 * one or more journals, reads up to a given number of events in production order, and commits how
 * far that identity has got.
 */
using System;
using System.Linq;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.EventStore;
using Xunit;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// The event store on the tables of its own schema initializer: events produced into journals,
    /// consumed in order per subscribed journal, the consumer's position kept across consumers of
    /// the same identity once committed.
    /// </summary>
    public class EventStoreTests : IClassFixture<Database>
    {
        private readonly Database _db;

        public EventStoreTests(Database db)
        {
            _db = db;
            new OrmLiteEventStoreSchemaInitializer().CreateSchema(db, false);
        }

        [Fact]
        public void Events_AreConsumedFromTheLastCommittedPosition()
        {
            using (var connection = _db.Create().OpenDbConnection())
            {
                var producer = new DefaultEventStoreProducer(connection);
                producer.Produce("tags", "a1");
                producer.Produce("other", "b1");
                producer.Produce("tags", "a2");
                // Content containing an apostrophe must come back unchanged.
                producer.Produce("tags", "it's a3");

                var consumer = new DefaultEventStoreConsumer(connection);
                consumer.Subscribe("reducer", "tags");
                var events = consumer.Consume(2);
                Assert.Equal(new[] { "a1", "a2" }, events.Select(e => e.Content));
                // Consuming does not move the position; committing does, never backwards.
                Assert.Equal(new[] { "a1", "a2" }, consumer.Consume(2).Select(e => e.Content));
                // Committing a2 and then the older a1 leaves the position at a2.
                consumer.Commit(events[1]);
                consumer.Commit(events[0]);

                // A new consumer with the same identity resumes after a2.
                var next = new DefaultEventStoreConsumer(connection);
                next.Subscribe("reducer", "tags");
                Assert.Equal(new[] { "it's a3" }, next.Consume(10).Select(e => e.Content));
                next.Subscribe("reducer", "other");
                // Adding "other" brings in b1, which this identity never committed. Events from
                // both journals come back in the order they were produced.
                Assert.Equal(new[] { "b1", "it's a3" }, next.Consume(10).Select(e => e.Content));

                var stranger = new DefaultEventStoreConsumer(connection);
                // Consuming without any subscription throws.
                Assert.Throws<InvalidOperationException>(() => stranger.Consume(1));
                stranger.Subscribe("stranger", "other");
                // The identity "stranger" is not subscribed to "tags", so committing one of its
                // events throws.
                Assert.Throws<InvalidOperationException>(() => stranger.Commit(events[0]));
            }
        }

        [Fact]
        public void StoredEvents_AreKeptWhenTheSchemaIsInitializedAgainWithoutCreateNew()
        {
            using (var connection = _db.Create().OpenDbConnection())
            {
                new DefaultEventStoreProducer(connection).Produce("kept", "k1");
                // Running the initializer again without createNew keeps k1 in the journal.
                new OrmLiteEventStoreSchemaInitializer().CreateSchema(_db, false);

                var consumer = new DefaultEventStoreConsumer(connection);
                consumer.Subscribe("keeper", "kept");
                Assert.Equal(new[] { "k1" }, consumer.Consume(10).Select(e => e.Content));
            }
        }
    }
}
