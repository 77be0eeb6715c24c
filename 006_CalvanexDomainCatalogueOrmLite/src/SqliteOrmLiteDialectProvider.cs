/*
 * An OrmLite Sqlite dialect that creates Mono.Data.Sqlite connections, exposed as a shared
 * Instance and through the SqliteDialect shortcut that the Sqlite factory factory uses.
 */
using System.Data;
using Mono.Data.Sqlite;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    public class SqliteOrmLiteDialectProvider : SqliteOrmLiteDialectProviderBase
    {
        /// <summary>
        /// Instance is a public static field that is not read-only, so it can be reassigned.
        /// </summary>
        public static SqliteOrmLiteDialectProvider Instance = new SqliteOrmLiteDialectProvider();

        protected override IDbConnection CreateConnection(string connectionString)
        {
            return new SqliteConnection(connectionString);
        }
    }

    public static class SqliteDialect
    {
        public static IOrmLiteDialectProvider Provider
        {
            get { return SqliteOrmLiteDialectProvider.Instance; }
        }
    }
}
