/*
 * Prepares a PostgreSQL schema and builds an OrmLite factory whose connections use that schema as
 * their search path. Create first opens a short-lived Npgsql connection and creates the schema if
 * it is missing, owned by the connecting user. It then returns a factory over the shared
 * connection string. DropDatabase removes the schema with everything in it, and subclasses change
 * the target by overriding GetSchemaName.
 */
using ServiceStack.OrmLite;
using Npgsql;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    public class PostgreSqlConnectionFactoryFactory : IDbConnectionFactoryFactory
    {
        /// <summary>
        /// The name is double-quoted in every statement, so PostgreSQL keeps its mixed case instead
        /// of folding it to lower case.
        /// </summary>
        protected virtual string GetSchemaName()
        {
            return "CalvanexCatalogue";
        }

        public void DropDatabase()
        {
            using (var dbConnection = PostgreSQLConnectionService.GetNpgsqlConnection())
            {
                dbConnection.Open();

                using (var dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.CommandText = $"DROP SCHEMA IF EXISTS \"{GetSchemaName()}\" CASCADE;";
                    dbCommand.ExecuteNonQuery();
                }
            }
        }

        public IDbConnectionFactory Create()
        {
            string schemaName = GetSchemaName();

            using (var dbConnection = PostgreSQLConnectionService.GetNpgsqlConnection())
            {
                dbConnection.Open();

                using (var dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.CommandText =
                        $"CREATE SCHEMA IF NOT EXISTS \"{schemaName}\" AUTHORIZATION \"{dbConnection.UserName}\";";
                    dbCommand.ExecuteNonQuery();
                }
            }

            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder
            {
                ConnectionString = PostgreSQLConnectionService.GetModifiedConnectionString(),
                SearchPath = $"\"{schemaName}\""
            };

            return new OrmLiteConnectionFactory(builder.ToString(), PostgreSqlDialect.Provider);
        }
    }
}
