/*
 * Reads events from the events table for a set of subscribed journals and tracks, for each
 * journal, the highest committed event id. Subscribe must run for a journal before Consume or
 * Commit can use it; it loads the stored offset or prepares an unsaved one. Consume returns events
 * after each journal's offset in id order. Commit advances the in-memory offset and inserts or
 * updates its row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.EventStore
{
    public class DefaultEventStoreConsumer : IEventStoreConsumer
    {
        readonly IDbConnection _dbConnection;
        /// <summary>
        /// Keyed by journal alone, so subscribing the same journal again under another identity
        /// replaces the earlier offset.
        /// </summary>
        readonly IDictionary<string, EsOffset> _offsets;

        public DefaultEventStoreConsumer(IDbConnection dbConnection)
        {
            _dbConnection = dbConnection;
            _offsets = new Dictionary<string, EsOffset>();
        }

        public void Subscribe(string identity, string journal)
        {
            if (string.IsNullOrWhiteSpace(identity)) throw new ArgumentNullException("identity");
            if (string.IsNullOrWhiteSpace(journal)) throw new ArgumentNullException("journal");

            // If several rows exist for the identity and journal, the one with the highest Value,
            // then the highest Id, is used.
            var existingOffset = _dbConnection.SelectParam<EsOffset>(e => e.ConsumerIdentity == identity && e.Journal == journal)
                .OrderByDescending(e => e.Value)
                .ThenByDescending(e => e.Id)
                .FirstOrDefault();

            // A new offset has Id 0 and Value 0, so Consume starts after id 0 and the first Commit
            // inserts it.
            _offsets[journal] = existingOffset ?? new EsOffset { ConsumerIdentity = identity, Journal = journal };
        }

        public List<EsEvent> Consume(int batchSize)
        {
            if (!_offsets.Keys.Any()) throw new InvalidOperationException("Consumer is not subscribed to any journal");
            
            // Builds one clause per journal joined by OR; e.g. journal A at 5 and B at 9 give
            // (journal = 'A' AND id > 5) OR (journal = 'B' AND id > 9). Single quotes in journal
            // names are doubled.
            var conditions = String.Join(") OR (", _offsets.Values.Select(o => String.Format("journal = '{0}' AND id > {1}", o.Journal.Replace("'", "''"), o.Value)));
            // Returned events come back again on the next call until committed, because only
            // Commit moves the offsets.
            return _dbConnection.Query<EsEvent>(String.Format("SELECT * FROM \"events\" WHERE ({0}) ORDER BY id LIMIT {1};", conditions, batchSize));
        }

        public void Commit(EsEvent @event)
        {
            if (@event == null) throw new ArgumentNullException("event");
            if (! _offsets.ContainsKey(@event.Journal)) throw new InvalidOperationException("Consumer is not subscribed to journal [" + @event.Journal + "]");

            var offset = _offsets[@event.Journal];

            using (var tran = _dbConnection.OpenTransaction())
            {
                // The offset never moves backwards: committing an older event keeps the higher
                // value but still writes the row.
                if (offset.Value < @event.Id)
                {
                    offset.Value = @event.Id;
                }

                // Id 0 marks an offset not yet stored; the generated id is copied back so later
                // commits take the update branch.
                if (offset.Id == 0)
                {
                    offset.CreatedBy = DateTime.Now;
                    _dbConnection.Insert(offset);
                    offset.Id = (int)_dbConnection.GetLastInsertId();
                }
                else
                {
                    offset.LastUpdated = DateTime.Now;
                    // The update matches on identity and journal rather than Id, and writes only
                    // Value and LastUpdated.
                    _dbConnection.UpdateOnly(offset, o => new { o.Value, o.LastUpdated }, e => e.ConsumerIdentity == offset.ConsumerIdentity && e.Journal == offset.Journal);
                }

                tran.Commit();
            }
        }
    }
}
