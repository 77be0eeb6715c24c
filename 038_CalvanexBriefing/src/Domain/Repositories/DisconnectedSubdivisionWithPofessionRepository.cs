/*
 * Loads every subdivision together with the professions linked to it. A left-joined query yields
 * one row for each subdivision and profession pair, or a single row with "empty" profession
 * fields. Each row is one "#*#"-joined text value that is split into seven fields. The rows are
 * then grouped by subdivision id into Subdivision objects. The params argument is not used.
 */
using System.Collections.Generic;
using System.Linq;

using Calvanex.Briefing.Domain.Entities;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// Предоставляет интерфейс хранимого в PostgreSQL механизма, устойчивого к следующим обращениям: 
    /// извлечение записей сущности Subdivision, возвращаемой к нетипизированному виду.
    /// </summary>
    public class DisconnectedSubdivisionWithPofessionRepository : BaseDisconnectedEntityRepository<Subdivision>, IReadOnlyDisconnectedEntityRepository<Subdivision>
    {
        /// <summary>
        /// Взаимодействует с нативным соединением с БД <paramref name="nativeDbConnection"/>.
        /// Работает на основе хранимой в БД таблицы с именем "Subdivision".
        /// </summary>
        /// <param name="nativeDbConnection">Нативное соединение с БД.</param>
        public DisconnectedSubdivisionWithPofessionRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Subdivision") { }

        public ICollection<Subdivision> GetAll(params object[] @params)
        {
            // The left joins keep subdivisions that have no linked profession, and COALESCE marks
            // their missing profession columns as "empty".
            var sql =
                string.Format(@"
SELECT (
    s.Id || '{0}' || 
    COALESCE(p.Id::text, 'empty') || '{1}' || 
    s.Name || '{2}' || 
    COALESCE(p.Name::text, 'empty') || '{3}' || 
    COALESCE(p.IsActive::text, 'empty') || '{4}' || 
    COALESCE(p.IsLocked::text, 'empty') || '{5}' ||
    s.OrderInSubdivisionsStructure
) as Value
from Subdivision s 
left join Profession___Subdivision ps on s.Id = ps.SubdivisionId
left join Profession p on p.Id = ps.ProfessionId;", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#");

            // The projection is lazy; each row is split and parsed only when the grouping below
            // enumerates it.
            var subdivisionWithPossibleProfession = _nativeDbConnection.GetList(sql)
                .Select(e =>
                {
                    var properties = SplitEntityOnProperties(e);
                    return new
                    {
                        SubdivisionId = int.Parse(properties[0]),
                        ProfessionId = properties[1] != "empty" ? (int?)int.Parse(properties[1]) : null,
                        SubdivisionName = properties[2],
                        ProfessionName = properties[3] != "empty" ? properties[3] : null,
                        ProfessionIsActive = properties[4] != "empty" ? properties[4] == "true" : false,
                        ProfessionIsLocked = properties[5] != "empty" ? properties[5] == "true" : false,
                        OrderInSubdivisionsStructure = int.Parse(properties[6])
                    };
                });

            // Rows (1, prof 10), (1, prof 11) and (2, empty) give subdivision 1 with two
            // professions and subdivision 2 with an empty list. Name and order come from the first
            // row of each group. Keys are unique after grouping, so ToDictionary cannot throw, but
            // the order of its Values is not guaranteed.
            return subdivisionWithPossibleProfession.GroupBy(e => e.SubdivisionId, (key, g) => new Subdivision()
            {
                Id = g.First().SubdivisionId,
                Name = g.First().SubdivisionName,
                OrderInSubdivisionsStructure = g.First().OrderInSubdivisionsStructure,
                Professions = g.Where(p => p.ProfessionId.HasValue).Select(s => new Profession()
                {
                    Id = s.ProfessionId.Value,
                    Name = s.ProfessionName,
                    IsActive = s.ProfessionIsActive,
                    IsLocked = s.ProfessionIsLocked
                }).ToList()
            }).ToDictionary(k => k.Id, v => v).Values.ToList();
        }
    }
}
