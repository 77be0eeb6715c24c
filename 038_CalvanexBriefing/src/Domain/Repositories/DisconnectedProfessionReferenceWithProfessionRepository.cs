/*
 * Loads worker profession assignments together with the assigned profession. The query returns
 * each row as one text value whose seven fields are joined by "#*#". NULL fields are written as
 * the word "empty", and the mapper turns this word back into defaults. The optional filter narrows
 * the result by subdivision through a join to Worker and by worker id. With a null filter or empty
 * arrays, every assignment is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class ProfessionReferenceFilter
    {
        /// <summary>
        /// Идентификаторы необходимых подразделений.
        /// </summary>
        public int[] SubdivisionIds { get; set; }
        /// <summary>
        /// Идентификаторы необходимых сотрудников.
        /// </summary>
        public int[] WorkerIds { get; set; }
    }

    /// <summary>
    /// Предоставляет интерфейс хранимого в PostgreSQL механизма, устойчивого к следующим обращениям: 
    /// извлечение записей сущности ProfessionReference, возвращаемой к нетипизированному виду.
    /// </summary>
    public class DisconnectedProfessionReferenceWithProfessionRepository : BaseDisconnectedEntityRepository<ProfessionReference>, IReadOnlyDisconnectedEntityRepositoryWithParams<ProfessionReference, ProfessionReferenceFilter>
    {
        /// <summary>
        /// Взаимодействует с нативным соединением с БД <paramref name="nativeDbConnection"/>.
        /// Работает на основе хранимой в БД таблицы с именем "ProfessionReference".
        /// </summary>
        /// <param name="nativeDbConnection">Нативное соединение с БД.</param>
        public DisconnectedProfessionReferenceWithProfessionRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "ProfessionReference") { }

        public ICollection<ProfessionReference> GetAll(ProfessionReferenceFilter filter)
        {
            var sql =
                string.Format(@"
SELECT (
    pr.Id || '{0}' || 
    COALESCE(pr.IsPrimary::text, 'empty') || '{1}' || 
    COALESCE(p.Id::text, 'empty') || '{2}' || 
    COALESCE(p.IsActive::text, 'empty') || '{3}' || 
    COALESCE(p.IsLocked::text, 'empty') || '{4}' || 
    COALESCE(p.Name::text, 'empty') || '{5}' || 
    COALESCE(pr.WorkerId::text, 'empty')
) AS Value 
FROM ProfessionReference AS pr
INNER JOIN Profession AS p ON pr.ProfessionId = p.Id", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#");
            // A join to Worker is needed because the subdivision is stored on the worker, not on
            // the assignment.
            if (filter?.SubdivisionIds != null && filter.SubdivisionIds.Any())
            {
                sql =
                    string.Format(@" {0} 
INNER JOIN Worker AS w ON pr.WorkerId = w.Id  
WHERE SubdivisionId IN ({1})", sql, string.Join(", ", filter.SubdivisionIds));
            }

            // The keyword depends on whether the subdivision clause already opened a WHERE. For
            // SubdivisionIds [1, 2] and WorkerIds [7], the tail reads "WHERE SubdivisionId IN (1,
            // 2) AND pr.workerid in (7)".
            if (filter?.WorkerIds != null && filter.WorkerIds.Any())
            {
                sql =
                    string.Format(@" {0} 
{2} pr.workerid in ({1})", sql, string.Join(", ", filter.WorkerIds),
                    filter.SubdivisionIds != null && filter.SubdivisionIds.Any() ? "AND" : "WHERE");
            }

            // Field indexes follow the concatenation order. Booleans arrive as PostgreSQL text
            // "true" or "false". Worker carries only its Id. Profession.Id is parsed without an
            // "empty" check because the inner join ensures a profession row.
            return GetAll(sql, properties => new ProfessionReference()
            {
                Id = int.Parse(properties[0]),
                IsPrimary = properties[1] != "empty" ? properties[1] == "true" : false,
                Worker = properties[6] != "empty" ? new Worker { Id = int.Parse(properties[6]) } : null,
                Profession = new Profession()
                {
                    Id = int.Parse(properties[2]),
                    IsActive = properties[3] != "empty" ? properties[3] == "true" : false,
                    IsLocked = properties[4] != "empty" ? properties[4] == "true" : false,
                    Name = properties[5] != "empty" ? properties[5] : string.Empty
                }
            });
        }
    }
}
