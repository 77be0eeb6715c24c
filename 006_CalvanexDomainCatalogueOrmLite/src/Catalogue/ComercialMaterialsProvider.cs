/*
 * Reads from the database the codes, without version, of commercial course and training materials
 * that have a branch, taking the highest-version row of each material id.
 */
using ServiceStack.OrmLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class ComercialMaterialsProvider : IComercialMaterialsProvider
    {
        private readonly IDbConnectionFactory _connectionFactory;

        public ComercialMaterialsProvider(IDbConnectionFactory connectionFactory)
        {
            if (connectionFactory == null)
            {
                throw new ArgumentNullException("connectionFactory");
            }
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Получить список кодов коммерческих материалов из базы данных
        /// </summary>
        public List<string> GetComercialMaterialsCodes()
        {
            // The outer CASE strips the version: it takes the text before the first dot, or else
            // the letters-and-three-digits match. A code matching neither yields a NULL entry, and
            // different material ids with the same base code give repeated entries.
            const string sql = @"
SELECT
    CASE WHEN POSITION('.' in code) > 0
    THEN SUBSTRING (code FROM 1 FOR POSITION('.' in code) -1)
    ELSE (SELECT (REGEXP_MATCHES(code, '^[a-zA-ZА-Яа-я_\s]+\d\d\d'))[1])
    END AS code
FROM 
(
    SELECT 
        distinct on (m.materialid)
        m.code 
    FROM materials m, Branches b
    WHERE 
    m.coursesource = 'Commercial'
    AND b.UniqueId = m.MaterialId
    AND (m.materialtype = 'Course' OR m.materialtype = 'Training')
    AND m.code is not NULL 
    AND m.code != ''
    order by m.materialid, m.""version"" desc
) t";
            using (var connection = _connectionFactory.OpenDbConnection())
            {
                return connection.Query<string>(sql).ToList();
            }
        }
    }
}
