/*
 * Reads and inserts employee positions in the CachedEmployeePositions table. GetAll returns every
 * cached position unless its first argument is a list of employee Guids. In that case it keeps
 * only positions whose name and group path match an active appointment of those employees. Each
 * row comes back as one concatenated text value that is parsed into CachedEmployeePositionSchema.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	public class DisconnectedCachedEmployeePositionRepository : BaseDisconnectedEntityRepository<CachedEmployeePositionSchema>,
        IReadOnlyDisconnectedEntityRepository<CachedEmployeePositionSchema>,
        IDisconnectedEntityRepositoryWithInsert<CachedEmployeePositionSchema>
    {
        public DisconnectedCachedEmployeePositionRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CachedEmployeePositions")
        {
        }

        public ICollection<CachedEmployeePositionSchema> GetAll(params object[] @params)
        {
            string joinCache = "";

            if (@params.Any())
            {
                if (@params.First() is IList<System.Guid> ids)
                {
                    // An empty Guid list returns an empty list without running a query, instead of
                    // falling through to the unfiltered select of every position.
                    if (ids.Count == 0)
                        return new List<CachedEmployeePositionSchema>();
                    // A position is kept only when an active appointment of a listed employee has
                    // the same name and its group's path equals the position's GroupChain. An
                    // appointment with no group gets a NULL path from the LEFT JOIN, which equals
                    // nothing, so it matches no position.
                    joinCache = $@"
JOIN employee e ON e.id IN ({string.Join(", ", ids.Select(e => string.Format("'{0}'", e)))})
JOIN appointment___employee ae ON ae.employeeid = e.id
JOIN appointment a ON ae.appointmentid  = a.id AND a.isactive 
LEFT JOIN grouptree g ON g.id = a.groupid 
WHERE cep.""name"" = a.""name"" 
  AND cep.groupchain = g.""path""";
                }
            }

            // DISTINCT collapses a position matched through several employees or appointments into
            // one row.
            var query = $@"
SELECT DISTINCT (cep.Id || '#*#' || 
cep.Name || '#*#' || 
COALESCE(cep.GroupChain::text, 'empty')) AS Value 
FROM {_table} cep
{joinCache}";
            return _nativeDbConnection.GetList(query)
                .Select(e =>
                {
                    var p = SplitEntityOnProperties(e);
                    return new CachedEmployeePositionSchema()
                    {
                        Id = int.Parse(p[0]),
                        Name = p[1],
                        GroupChain = p[2] != "empty" ? p[2] : string.Empty,
                    };
                })
                .ToList();

        }

        public void Insert(params CachedEmployeePositionSchema[] entities)
        {
            foreach (var entity in entities)
            {
                var arguments = new Dictionary<string, object>
                {
                    { "@name", entity.Name ?? string.Empty },
                    { "@groupchain", entity.GroupChain ?? string.Empty },
                };

                // Null Name or GroupChain is stored as an empty string, and each entity receives
                // its generated key.
                entity.Id = _nativeDbConnection.UniqueResult(
                    $"INSERT INTO {_table} (Name, GroupChain) VALUES (@name, @groupchain) RETURNING id;", arguments);
            }
        }
    }
}
