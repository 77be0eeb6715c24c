/*
 * Reads and inserts cached groups in the CachedGroups table. GetAll returns all cached groups
 * unless its first argument is a list of employee Guids. In that case a CTE placed before the
 * select keeps only groups whose name and description match those employees' current groups. Each
 * row is one concatenated text value parsed into CachedGroupSchema. Insert binds the text columns
 * and writes the two exam-period dates directly into the SQL.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	public class DisconnectedCachedGroupRepository : BaseDisconnectedEntityRepository<CachedGroupSchema>,
        IReadOnlyDisconnectedEntityRepository<CachedGroupSchema>,
        IDisconnectedEntityRepositoryWithInsert<CachedGroupSchema>
    {
        public DisconnectedCachedGroupRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CachedGroups")
        {
        }

        public ICollection<CachedGroupSchema> GetAll(params object[] @params)
        {
            string currentYearGroups = string.Empty;
            string currentYearCache = string.Empty;

            if (@params.Any())
            {
                if (@params.First() is IList<System.Guid> ids)
                {
                    // The CTE collects the name and description of each listed employee's group.
                    // Cached rows are matched to those groups by both values, not by id.
                    currentYearGroups = $@"
WITH currentGroups AS (
  SELECT g.Name, g.Description
    FROM ""group"" g, employee e 
   WHERE e.id IN ({string.Join(", ", ids.Select(e => string.Format("'{0}'", e)))})
     AND e.groupid = g.id
)";
                    currentYearCache = $@"JOIN currentGroups ccg ON ccg.Name = cg.Name AND ccg.Description = cg.Description";
                }
            }
            // Without a Guid list, both fragments stay empty and the query selects every cached
            // group. DISTINCT removes repeats when several employees share one group.
            var query = $@"
{currentYearGroups}
SELECT DISTINCT (
cg.Id || '#*#' || 
cg.Prefix || '#*#' || 
cg.Name || '#*#' || 
cg.Description || '#*#' || 
cg.ExamPeriodBegin || '#*#' || 
cg.ExamPeriodEnd
) AS Value
FROM {_table} cg
{currentYearCache}";
            return _nativeDbConnection.GetList(query)
                .Select(e =>
                {
                    var p = SplitEntityOnProperties(e);
                    return new CachedGroupSchema()
                    {
                        Id = int.Parse(p[0]),
                        Prefix = p[1],
                        Name = p[2],
                        Description = p[3],
                        ExamPeriodBegin = System.DateTime.Parse(p[4]),
                        ExamPeriodEnd = System.DateTime.Parse(p[5])
                    };
                }).ToList();
        }

        public void Insert(params CachedGroupSchema[] entities)
        {
            foreach (var entity in entities)
            {
                var arguments = new Dictionary<string, object>
                {
                    { "@prefix", entity.Prefix ?? string.Empty },
                    { "@name", entity.Name ?? string.Empty },
                    { "@description", entity.Description ?? string.Empty },
                };

                // The two dates are inlined as 'yyyy-MM-dd HH:mm:ss' text, so fractional seconds
                // are dropped. A null Prefix, Name or Description is stored as an empty string.
                entity.Id = _nativeDbConnection.UniqueResult(
                    $@"
INSERT INTO {_table} (Prefix, Name, Description, ExamPeriodBegin, ExamPeriodEnd) 
VALUES (@prefix, @name, @description, '{entity.ExamPeriodBegin.ToString("yyyy-MM-dd HH:mm:ss")}', '{entity.ExamPeriodEnd.ToString("yyyy-MM-dd HH:mm:ss")}') RETURNING id;", arguments);
            }
        }
    }
}
