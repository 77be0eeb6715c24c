using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{

    /// <summary>
    /// OptimisticLockDisconnectedCachedExamResponsibleSchemaRepository class.
    /// </summary>
    public class OptimisticLockDisconnectedCachedExamResponsibleSchemaRepository : IOptimisticLockDisconnectedCachedExamResponsibleSchemaRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptimisticLockDisconnectedCachedExamResponsibleSchemaRepository"/> class.
        /// </summary>
        /// <param name="nativeDbConnection">Represents a native database connection.</param>
        public OptimisticLockDisconnectedCachedExamResponsibleSchemaRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        /// <summary>
        /// Inserts the specified entity.
        /// </summary>
        /// <param name="entity">Represents entity.</param>
        public void Insert(CachedExamResponsibleSchema entity)
        {
            var parameters = new Dictionary<string, object>
            {
                {
                    "@fullname", entity.FullName
                }
            };

            var query = @"
INSERT INTO cachedexamresponsibles(fullname) VALUES (COALESCE(@fullname, ''))
ON CONFLICT ON CONSTRAINT cachedexamresponsibles_fullname_key DO NOTHING;";

            _nativeDbConnection.ExecuteUpdate(query, parameters);
        }
    }
}
