/*
 * Wraps an OrmLite PostgreSQL factory whose search path is the given node name, so unqualified
 * table names resolve in that schema. Unlike the factory factories, it does not create the schema.
 */
using Npgsql;
using JALNOTIX.Core.Data;
using ServiceStack.OrmLite;


namespace Calvanex.Domain.Catalogue.OrmLite
{
    public class PostgreSqlDbConntectionFactory : IDbConnectionFactory
    {
        private readonly IDbConnectionFactory _dbConnectionFactory;

        public PostgreSqlDbConntectionFactory(string node)
        {
            // The name is quoted to keep its case: node abc becomes search path "abc", quotes
            // included.
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder
            {
                ConnectionString = PostgreSQLConnectionService.GetModifiedConnectionString(),
                SearchPath = $"\"{node}\""
            };

            _dbConnectionFactory = new OrmLiteConnectionFactory(builder.ToString(), PostgreSqlDialect.Provider);
        }

        public System.Data.IDbConnection OpenDbConnection()
        {
            return _dbConnectionFactory.OpenDbConnection();
        }

        public System.Data.IDbConnection CreateDbConnection()
        {
            return _dbConnectionFactory.CreateDbConnection();
        }
    }
}
