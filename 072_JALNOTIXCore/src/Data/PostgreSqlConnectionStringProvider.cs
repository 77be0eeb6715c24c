/*
 * Same schema-per-node scheme as the policy provider, but without timeout overrides. Construction
 * creates the schema if it is absent, owned by the connecting user, and the resulting connection
 * string sets the search path to it.
 */
using Npgsql;

namespace JALNOTIX.Core.Data
{
    public class PostgreSqlConnectionStringProvider : IConnectionStringProvider
    {
        private string _schemeName;

        public PostgreSqlConnectionStringProvider(string schemeName)
        {
            _schemeName = schemeName;

            // Uses the base connection string, so the schema is created in the database named
            // there.
            using (var connection = PostgreSQLConnectionService.GetNpgsqlConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "CREATE SCHEMA IF NOT EXISTS " + PostgreSqlService.QuoteIdentifier(schemeName) + " AUTHORIZATION " + PostgreSqlService.QuoteIdentifier(connection.UserName) + ";";
                    command.ExecuteNonQuery();
                }
            }

            var connBuilder = new NpgsqlConnectionStringBuilder();
            connBuilder.ConnectionString = PostgreSQLConnectionService.GetModifiedConnectionString();
            // Only the search path changes; every other option, including the password override,
            // comes from the base string.
            connBuilder.SearchPath = $"\"{_schemeName}\"";
            ConnectionString = connBuilder.ToString();
        }

        public string ConnectionString { get; protected set; }

        /// <summary>
        /// Opens a new connection on each read; returns true when to_regnamespace resolves the
        /// quoted schema name to a non-null value.
        /// </summary>
        public virtual bool DatabaseExists
        {
            get
            {
                using (var connection = new NpgsqlConnection(ConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT to_regnamespace(" + PostgreSqlService.QuoteLiteral(PostgreSqlService.QuoteIdentifier(_schemeName)) + ");";
                        using (var reader = command.ExecuteReader())
                            return (reader.Read() && !reader.IsDBNull(0));
                    }
                }
            }
        }
    }
}
