/*
 * For each profession, gathers the ids of the workers that reference it, optionally only for the
 * given workers. One grouped query returns the profession id together with a STRING_AGG list of
 * worker ids. Each row becomes a FlattenedProfessionRef4WorkerStatistics whose Workers holds that
 * list as text.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// Сущность выбранных профессий работника через ProfessionReference
    /// </summary>
    public class DisconnectedProfessionReference4WorkerStatisticsRepository :
        BaseDisconnectedEntityRepository<FlattenedProfessionRef4WorkerStatistics>,
        IReadOnlyDisconnectedEntityRepositoryWithParams<FlattenedProfessionRef4WorkerStatistics, int[]>
    {
        public DisconnectedProfessionReference4WorkerStatisticsRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "ProfessionReference")
        {
        }

        public ICollection<FlattenedProfessionRef4WorkerStatistics> GetAll(int[] workerIds)
        {
            // Ids 4 and 9 give "WHERE pr.WorkerId IN (4,9) AND pr.WorkerId IS NOT NULL"; an empty
            // array drops the IN clause and covers all workers.
            string workersCondition = workerIds.Any()
                ? $@"WHERE pr.WorkerId IN ({string.Join(",", workerIds.Select(id => $@"{id}"))})
AND pr.WorkerId IS NOT NULL"
                : "WHERE pr.WorkerId IS NOT NULL";

            string sqlCommand = $@"
SELECT p.Id || '{DELIMITER}' || STRING_AGG(pr.WorkerId::text, ',')
FROM {_table} AS pr
INNER JOIN Profession AS p ON pr.ProfessionId = p.Id
{workersCondition} GROUP BY p.Id";

            // Workers keeps the comma-joined text, such as "4,9", unparsed.
            return GetAll(sqlCommand, properties =>
                new FlattenedProfessionRef4WorkerStatistics()
                {
                    ProfessionId = int.Parse(properties[0]),
                    Workers = properties[1],
                });
        }
    }
}
