using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{

    /// <summary>
    /// OptimisticLockDisconnectedCachedPlacementSchemaRepository class.
    /// </summary>
    public class OptimisticLockDisconnectedCachedPlacementSchemaRepository : IOptimisticLockDisconnectedCachedPlacementSchemaRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptimisticLockDisconnectedCachedPlacementSchemaRepository"/> class.
        /// </summary>
        /// <param name="nativeDbConnection">Represents a native database connection.</param>
        public OptimisticLockDisconnectedCachedPlacementSchemaRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        /// <summary>
        /// Inserts the specified entity.
        /// </summary>
        /// <param name="entity">Represents entity.</param>
        public void Insert(CachedPlacementSchema entity)
        {
            var parameters = new Dictionary<string, object>
            {
                { "@name", entity.Name },
            };

            var query = @"
INSERT INTO cachedplacements(name) VALUES (@name)
ON CONFLICT ON CONSTRAINT cachedplacements_name_key DO NOTHING;";

            _nativeDbConnection.ExecuteUpdate(query, parameters);
        }
    }

}
