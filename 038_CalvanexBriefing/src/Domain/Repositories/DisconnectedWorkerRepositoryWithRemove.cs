/*
 * Deactivates workers by id instead of deleting their rows.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <inheritdoc />
    public class DisconnectedWorkerRepositoryWithRemove : BaseDisconnectedEntityRepository<int>, IDisconnectedEntityRepositoryWithRemove<int>
    {
        public DisconnectedWorkerRepositoryWithRemove(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Worker")
        {
        }

        public void Remove(params int[] entities)
        {
            // The ids are split with ChunkBy(300), and each chunk becomes one UPDATE setting
            // IsActive to false, so each IN list holds only that chunk's ids.
            IEnumerable<IEnumerable<int>> chunkedWorkerIds = entities.ChunkBy(300);
            foreach (IEnumerable<int> chunk in chunkedWorkerIds)
            {
                _nativeDbConnection.ExecuteUpdate($"UPDATE {_table} SET IsActive = false WHERE Id in ({string.Join(",", chunk)})");
            }
        }
    }
}
