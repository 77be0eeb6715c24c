/*
 * Reads, inserts and renames rows of the CachedPlacements table over the native connection given
 * to the base repository, mapping each row to a CachedPlacementSchema with an integer Id and a
 * Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class DisconnectedCachedPlacementRepository : BaseDisconnectedEntityRepository<CachedPlacementSchema>, IDisconnectedCachedPlacementRepository
    {
        public DisconnectedCachedPlacementRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "CachedPlacements")
        {
        }

        /// <summary>
        /// Ignores its arguments and fetches every row as one '#*#'-joined string, which is split
        /// so that index 0 is the Id and index 1 the Name; for example "4#*#Shop" gives Id 4 and
        /// Name "Shop".
        /// </summary>
        public ICollection<CachedPlacementSchema> GetAll(params object[] @params)
        {
            var query = "SELECT (Id || '#*#' || Name) AS Value FROM " + _table;

            return _nativeDbConnection.GetList(query)
                .Select(entity =>
                {
                    var properties = SplitEntityOnProperties(entity);

                    return new CachedPlacementSchema
                    {
                        Id = int.Parse(properties[0]),
                        Name = properties[1]
                    };
                })
                .ToList();
        }

        /// <summary>
        /// Inserts one row per entity and writes the id returned by RETURNING back into that
        /// entity, so callers can read the Ids after the call; a null Name is stored as an empty
        /// string.
        /// </summary>
        public void Insert(params CachedPlacementSchema[] entities)
        {
            foreach (var entity in entities)
            {
                var parameters = new Dictionary<string, object>
                {
                    {"@name", entity.Name ?? string.Empty}
                };
                entity.Id = _nativeDbConnection.UniqueResult(string.Format("INSERT INTO {0} (Name) VALUES (@name) RETURNING id;",
                    _table), parameters);
            }
        }

        public void Update(params CachedPlacementSchema[] entities)
        {
            // Builds one UPDATE per entity for ExecuteBatch with a batch size of 10, doubling
            // single quotes so the Name fits inside the SQL literal; a null Name formats as ''.
            ExecuteBatch(entities, 10, e => string.Format("UPDATE {0} SET Name = '{2}' WHERE Id = {1}", _table, e.Id, e.Name?.Replace("'", "''")));
        }
    }
}
