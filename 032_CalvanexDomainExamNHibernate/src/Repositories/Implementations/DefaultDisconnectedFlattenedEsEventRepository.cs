/*
 * Reads and deletes rows of the events table. Fetch returns up to batchSize of the lowest-Id rows
 * with their Id and CreatedBy, and Remove deletes one row by Id, so a row keeps appearing in Fetch
 * until it is removed.
 */
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Events;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{

    public class DefaultDisconnectedFlattenedEsEventRepository : IDisconnectedFlattenedEsEventRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DefaultDisconnectedFlattenedEsEventRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<FlattenedEsEvent> Fetch(int batchSize)
        {
            return _nativeDbConnection.GetList<FlattenedEsEvent>(
              $"SELECT Id, CreatedBy FROM \"events\" ORDER BY Id LIMIT {batchSize};");
        }

        public void Remove(FlattenedEsEvent e)
        {
            // Removing fetched events lets the next Fetch move on to higher Ids.
            _nativeDbConnection.ExecuteUpdate($"DELETE FROM \"events\" WHERE Id = {e.Id}");
        }
    }
}
