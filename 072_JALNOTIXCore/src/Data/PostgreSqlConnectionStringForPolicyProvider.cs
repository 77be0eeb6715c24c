/*
 * Gives a module's node its own PostgreSQL schema. Constructing the provider connects with the
 * base connection string and creates the schema if it is missing, with the connecting user as
 * owner. It then builds a connection string whose search path points at that schema, with a
 * 600-second command timeout and a 60-second connection timeout. Construction therefore needs a
 * reachable server. The factory below derives the schema name from the module and node names.
 */
using Npgsql;

namespace JALNOTIX.Core.Data
{
    public class PostgreSqlConnectionStringForPolicyProvider : IConnectionStringProvider
    {
        private string _schemeName;

        public PostgreSqlConnectionStringForPolicyProvider(string schemeName)
        {
            _schemeName = schemeName;

            using (var connection = PostgreSQLConnectionService.GetNpgsqlConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // Both names go through QuoteIdentifier, so case, dots and quotes in them are
                    // kept literally.
                    command.CommandText = "CREATE SCHEMA IF NOT EXISTS " + PostgreSqlService.QuoteIdentifier(schemeName) + " AUTHORIZATION " + PostgreSqlService.QuoteIdentifier(connection.UserName) + ";";
                    command.ExecuteNonQuery();
                }
            }

            var connBuilder = new NpgsqlConnectionStringBuilder();
            connBuilder.ConnectionString = PostgreSQLConnectionService.GetModifiedConnectionString();
            connBuilder.SearchPath = $"\"{_schemeName}\"";
            connBuilder.CommandTimeout = 600;
            connBuilder.Timeout = 60;
            ConnectionString = connBuilder.ToString();
        }

        public string ConnectionString { get; protected set; }

        public virtual bool DatabaseExists
        {
            get
            {
                using (var connection = new NpgsqlConnection(ConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // The schema name is quoted first as an identifier and then as a literal,
                        // so for Mod.n1 the query becomes to_regnamespace('"Mod.n1"'). That looks
                        // up the whole name as one case-sensitive schema; a NULL result means the
                        // schema is missing and yields false.
                        command.CommandText = "SELECT to_regnamespace(" + PostgreSqlService.QuoteLiteral(PostgreSqlService.QuoteIdentifier(_schemeName)) + ");";
                        using (var reader = command.ExecuteReader())
                            return (reader.Read() && !reader.IsDBNull(0));
                    }
                }
            }
        }
    }

    public class PostgreSqlConnectionStringForPolicyProviderFactory : IConnectionStringProviderFactory
    {
        private string _moduleName;

        public PostgreSqlConnectionStringForPolicyProviderFactory(string moduleName)
        {
            _moduleName = moduleName;
        }

        /// <summary>
        /// Virtual so subclasses can return another provider for the same schema name.
        /// </summary>
        protected virtual IConnectionStringProvider InstantiateProvider(string searchPath) => new PostgreSqlConnectionStringForPolicyProvider(searchPath);

        public IConnectionStringProvider CreateProvider(string nodeName)
        {
            return InstantiateProvider(PostgreSqlService.GetSchemaNameBy(_moduleName, nodeName));
        }
    }
}
