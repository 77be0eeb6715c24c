/*
 * Exposes OrmLite's PostgreSQL dialect singleton under a short provider name.
 */
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    public static class PostgreSqlDialect
    {
        public static IOrmLiteDialectProvider Provider
        {
            get { return PostgreSqlOrmLiteDialectProvider.Instance; }
        }
    }
}
