/*
 * Builds and drops the catalogue schema the same way as the plain PostgreSQL factory factory. The
 * difference is that its connection strings also set a 60-second connect timeout and a 600-second
 * command timeout, so statements may run up to ten minutes.
 */
using ServiceStack.OrmLite;
using Npgsql;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    public class PostgreSqlForPolicyConnectionFactoryFactory : IDbConnectionFactoryFactory
    {
        /// <summary>
        /// This is the same schema name as the plain catalogue factory factory, so both factories
        /// create, use and drop the same schema.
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
                    // CASCADE also drops every table and other object in the schema.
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
                SearchPath = $"\"{schemaName}\"",
                Timeout = 60,
                CommandTimeout = 600
            };

            return new OrmLiteConnectionFactory(builder.ToString(), PostgreSqlDialect.Provider);
        }
    }
}
