/*
 * Appends an event to a named journal by inserting one row into the events table within its own
 * transaction, stamped with the current local time.
 */
using System;
using System.Data;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.EventStore
{
    public class DefaultEventStoreProducer : IEventStoreProducer
    {
        readonly IDbConnection _dbConnection;

        public DefaultEventStoreProducer(IDbConnection dbConnection)
        {
            _dbConnection = dbConnection;
        }

        public void Produce(string journal, string content)
        {
            // If Insert throws, the transaction is disposed without Commit and nothing is kept.
            using (var tran = _dbConnection.OpenTransaction())
            {
                _dbConnection.Insert(new EsEvent
                {
                    CreatedBy = DateTime.Now,
                    Content = content,
                    Journal = journal
                });
                tran.Commit();
            }
        }
    }
}
