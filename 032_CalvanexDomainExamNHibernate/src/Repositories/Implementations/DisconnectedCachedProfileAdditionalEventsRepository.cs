/*
 * Writes profile-to-additional-event links into the CachedProfileAdditionalEvents table. It runs
 * one parameterised INSERT per entity, using the base repository's connection and table name.
 */
using System.Collections.Generic;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// Inserts rows of the CachedProfileAdditionalEvents link table (CachedProfileSchemaMap's many-to-many; key columns as the mapping's defaults name them).
    /// </summary>
    public class DisconnectedCachedProfileAdditionalEventsRepository : BaseDisconnectedEntityRepository<CachedProfileAdditionalEvents>,
        IDisconnectedEntityRepositoryWithInsert<CachedProfileAdditionalEvents>
    {
        /// <summary>
        /// The table name given here is what _table expands to in the INSERT.
        /// </summary>
        public DisconnectedCachedProfileAdditionalEventsRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CachedProfileAdditionalEvents")
        {
        }

        public void Insert(params CachedProfileAdditionalEvents[] entities)
        {
            // Each entity becomes its own statement, in array order, so an empty array executes
            // nothing. @parent is the profile id and @child the additional event id, matching the
            // column order in the INSERT.
            foreach (var entity in entities)
            {
                var arguments = new Dictionary<string, object>
                {
                    { "@parent", entity.CachedProfileSchemaId },
                    { "@child", entity.CachedAdditionalEventSchemaId },
                };

                _nativeDbConnection.ExecuteUpdate(
                    $"INSERT INTO {_table} (CachedProfileSchema_id, CachedAdditionalEventSchema_id) VALUES (@parent, @child);", arguments);
            }
        }
    }
}
