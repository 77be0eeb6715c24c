/*
 * Reads and inserts rows of the CachedAdditionalEvents table through a native connection. GetAll
 * fetches each row as one concatenated text value and rebuilds schema objects from its parts.
 * Insert writes one row per entity and stores the generated key back on that entity.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	public class DisconnectedCachedAdditionalEventRepository : BaseDisconnectedEntityRepository<CachedAdditionalEventSchema>,
        IReadOnlyDisconnectedEntityRepository<CachedAdditionalEventSchema>,
        IDisconnectedEntityRepositoryWithInsert<CachedAdditionalEventSchema>
    {
        public DisconnectedCachedAdditionalEventRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CachedAdditionalEvents")
        {
        }

        public ICollection<CachedAdditionalEventSchema> GetAll(params object[] @params)
        {
            // Id and Name are joined into one text value per row. They come back as p[0] and p[1],
            // so this order must match the indexes read below.
            var query = $@"SELECT (Id || '#*#' || Name) AS Value FROM {_table};";
            return _nativeDbConnection.GetList(query)
                .Select(e =>
                {
                    var p = SplitEntityOnProperties(e);
                    return new CachedAdditionalEventSchema()
                    {
                        Id = int.Parse(p[0]),
                        Name = p[1],
                    };
                }).ToList();
        }

        public void Insert(params CachedAdditionalEventSchema[] entities)
        {
            var query = $"INSERT INTO {_table} (Name) VALUES (@name) RETURNING id;";
            foreach (var entity in entities)
            {
                var arguments = new Dictionary<string, object>
                {
                    { "@name", entity.Name },
                };

                // RETURNING id makes the insert yield the new key, which is written onto the
                // caller's entity, so Id is filled once the call returns. An empty array inserts
                // nothing.
                entity.Id = _nativeDbConnection.UniqueResult(query, arguments);
            }
        }
    }
}
