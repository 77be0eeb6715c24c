/*
 * Inserts one cached company. A row that clashes with the cachedcompanies_name_inn_key constraint
 * is skipped silently instead of raising an error.
 */
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class OptimisticLockDisconnectedCachedCompanySchemaRepository : IOptimisticLockDisconnectedCachedCompanySchemaRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public OptimisticLockDisconnectedCachedCompanySchemaRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public void Insert(CachedCompanySchema entity)
        {
            var param = new Dictionary<string, object>
            {
                {"@name", entity.Name },
                {"@inn", entity.INN}
            };
            
            // A null INN is stored as an empty string. PostgreSQL unique constraints never treat
            // two NULLs as equal, so this lets the conflict check catch repeated companies that
            // have no INN.
            _nativeDbConnection.ExecuteUpdate(@"
INSERT INTO cachedcompanies(name, inn) VALUES (@name, COALESCE(@inn, ''))
ON CONFLICT ON CONSTRAINT cachedcompanies_name_inn_key DO NOTHING;", param);
        }
    }
}
