using System;
using System.Collections.Generic;
using System.Linq;

using Calvanex.Briefing.Domain.Entities;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class LoginResultFilter
    {
        /// <summary>
        /// Идентификаторы необходимых подразделений.
        /// </summary>
        public int[] SubdivisionIds { get; set; }
    }

    /// <summary>
    /// Предоставляет интерфейс хранимого в PostgreSQL механизма, устойчивого к следующим обращениям: 
    /// извлечение записей сущности LoginResult, возвращаемой к нетипизированному виду. <para/>
    /// LoginResult — результат входа в систему.
    /// </summary>
    public class DisconnectedLoginResultRepository : BaseDisconnectedEntityRepository<LoginResult>, IReadOnlyDisconnectedEntityRepositoryWithParams<LoginResult, LoginResultFilter>
    {
        /// <summary>
        /// Взаимодействует с нативным соединением с БД <paramref name="nativeDbConnection"/>.
        /// Работает на основе хранимой в БД таблицы с именем "LoginResult".
        /// </summary>
        /// <param name="nativeDbConnection">Нативное соединение с БД.</param>
        public DisconnectedLoginResultRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "LoginResult") { }

        public ICollection<LoginResult> GetAll(LoginResultFilter filter)
        {
            var sql =
                string.Format(@"
SELECT (
    lr.Id || '{0}' || 
    COALESCE(lr.Evidence::text, 'empty') || '{1}' || 
    COALESCE(lr.ActualDate::text, 'empty')
) AS Value 
FROM {2} AS lr
", "#*#", "#*#", _table);
            if (filter?.SubdivisionIds != null && filter.SubdivisionIds.Any())
            {
                sql =
                    string.Format(@" {0} 
INNER JOIN Worker AS w ON lr.WorkerId = w.Id  
WHERE SubdivisionId IN ({1})", sql, string.Join(", ", filter.SubdivisionIds));
            }

            return GetAll(sql, properties => new LoginResult()
            {
                Id = int.Parse(properties[0]),
                Evidence = properties[1] != "empty" ? properties[1] : string.Empty,
                ActualDate = properties[2] != "empty" ? DateTime.Parse(properties[2]) : new DateTime()
            });
        }
    }
}
