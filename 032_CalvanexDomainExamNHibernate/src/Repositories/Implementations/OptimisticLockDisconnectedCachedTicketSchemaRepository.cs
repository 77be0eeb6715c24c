using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{

    /// <summary>
    /// OptimisticLockDisconnectedCachedTicketSchemaRepository class.
    /// </summary>
    public class OptimisticLockDisconnectedCachedTicketSchemaRepository : IOptimisticLockDisconnectedCachedTicketSchemaRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptimisticLockDisconnectedCachedTicketSchemaRepository"/> class.
        /// </summary>
        /// <param name="nativeDbConnection">Represents a native database connection.</param>
        public OptimisticLockDisconnectedCachedTicketSchemaRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        /// <summary>
        /// Inserts the specified entity.
        /// </summary>
        /// <param name="entity">Represents entity.</param>
        public void Insert(CachedTicketSchema entity)
        {
            var parameters = new Dictionary<string, object>
            {
                { "@number", entity.Number },
                { "@questionscount", entity.QuestionsCount },
                { "@uniqueId", entity.UniqueId },
            };

            _nativeDbConnection.ExecuteUpdate(@"
INSERT INTO cachedtickets(""number"", questionscount, uniqueid)
VALUES(@number, @questionscount, @uniqueId)
ON CONFLICT ON CONSTRAINT cachedtickets_uniqueid_key DO NOTHING;", parameters);
        }
    }

}
