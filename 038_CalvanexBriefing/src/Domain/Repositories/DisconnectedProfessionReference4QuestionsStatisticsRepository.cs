/*
 * For each requested profession, lists every briefing id linked to it, either through
 * Briefing___Profession or through the profession's PreshiftBriefingId. The ids are returned as
 * one comma-joined string per profession. An empty id array means all professions.
 */
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedProfessionReference4QuestionsStatisticsRepository : 
        BaseDisconnectedEntityRepository<FlattenedProfessionRef4QuestionsStatistics>,
        IReadOnlyDisconnectedEntityRepositoryWithParams<FlattenedProfessionRef4QuestionsStatistics, int[]>
    {
        public DisconnectedProfessionReference4QuestionsStatisticsRepository(
            INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Briefing___Profession")
        {

        }

        public ICollection<FlattenedProfessionRef4QuestionsStatistics> GetAll(int[] professionIds)
        {
            string whereSql = string.Empty;
            string professionWhereSql = string.Empty;
            // An empty array leaves both WHERE clauses blank, so every profession is read. Any()
            // throws on a null array.
            if (professionIds.Any())
            {
                var ids = string.Join(",", professionIds.Select(id => $"{id}"));
                whereSql = $"WHERE bp.ProfessionId IN ({ids})";
                professionWhereSql = $"WHERE p.Id IN ({ids})";
            }

            // UNION removes duplicates, so a preshift briefing that is also linked in the table
            // appears once. NULL preshift ids are filtered out, and a profession with no briefings
            // produces no row at all. For example, links 10 and 11 plus preshift 10 give
            // "4<separator>10,11", with no guaranteed order.
            string sql = $@"
SELECT a.ProfessionId || '{StringSeparator}' || STRING_AGG(a.BriefingId::text, ',')
FROM (
    SELECT bp.ProfessionId, bp.BriefingId
    FROM {this._table} bp
    {whereSql}
    UNION
    SELECT p.Id AS ProfessionId, p.PreshiftBriefingId AS BriefingId
    FROM Profession p
    {professionWhereSql}
) a
WHERE a.BriefingId IS NOT NULL 
GROUP BY a.ProfessionId
";

            // Briefings keeps the comma-joined list as a raw string, without splitting it.
            return this.GetAll(sql, properties => 
            {
                return new FlattenedProfessionRef4QuestionsStatistics()
                {
                    ProfessionId = int.Parse(properties[0]),
                    Briefings = properties[1]
                };
            });
        }
    }
}
