/*
 * Writes employee-to-position links into the CachedEmployeeCachedEmployeePositions table. It runs
 * one parameterised INSERT per entity, using the connection and table name held by the base
 * repository.
 */
using System.Collections.Generic;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// Inserts rows of the CachedEmployeeCachedEmployeePositions link table (its key columns as CachedEmployeeSchemaMap names them).
    /// </summary>
    public class DisconnectedCachedEmployeeCachedEmployeePositionsRepository : BaseDisconnectedEntityRepository<CachedEmployeeCachedEmployeePositions>,
        IDisconnectedEntityRepositoryWithInsert<CachedEmployeeCachedEmployeePositions>
    {
        /// <summary>
        /// The table name passed to the base becomes _table in the INSERT text.
        /// </summary>
        public DisconnectedCachedEmployeeCachedEmployeePositionsRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CachedEmployeeCachedEmployeePositions")
        {
        }

        public void Insert(params CachedEmployeeCachedEmployeePositions[] entities)
        {
            // Each entity becomes its own statement, in array order. An empty array executes
            // nothing, and duplicate pairs are sent as given; @parent carries EmployeeId and
            // @child carries PositionsId.
            foreach (var entity in entities)
            {
                var arguments = new Dictionary<string, object>
                {
                    { "@parent", entity.EmployeeId },
                    { "@child", entity.PositionsId },
                };

                _nativeDbConnection.ExecuteUpdate(
                    $"INSERT INTO {_table} (EmployeeId, PositionsId) VALUES (@parent, @child);", arguments);
            }
        }
    }
}
