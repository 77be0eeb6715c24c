/*
 * Gives each module its own PostgreSQL schema. The constructor creates the schema if it does not
 * exist yet, then builds a connection string whose search path points at it. DatabaseExists checks
 * for that schema, not for a database.
 */
using System;
using System.Data;
using Npgsql;
using JALNOTIX.Core.Properties;

namespace JALNOTIX.Core.Data
{
    public class PostgreSqlConnectionStringProvider : IConnectionStringProvider
    {
        public string ConnectionString { get; protected set; }

        public virtual bool DatabaseExists {
            get {
                using (var dbConnection = new NpgsqlConnection(ConnectionString)) {
                    dbConnection.Open();
                    using (var cmd = dbConnection.CreateCommand()) {
                        // to_regnamespace returns NULL for an unknown schema. For example, schema
                        // my"mod becomes the literal '"my""mod"' after identifier quoting and
                        // single-quote doubling.
                        cmd.CommandText = String.Format("SELECT to_regnamespace('{0}');", QuoteIdentifier(_schemeName).Replace("'", "''"));
                        using (IDataReader dataReader = cmd.ExecuteReader()) {
                            return dataReader.Read() && !dataReader.IsDBNull(0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Doubles embedded double quotes and wraps the name in quotes, so a"b becomes "a""b". A
        /// null name becomes the empty identifier "".
        /// </summary>
        private static string QuoteIdentifier(string name) {
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }

        private string _schemeName;
        public PostgreSqlConnectionStringProvider(string schemeName) {
            _schemeName = schemeName;
            // A connection string from the XML provider wins; the settings value is used only when
            // that string is null or empty.
            var rootConnectionString = String.IsNullOrEmpty(ConnectionStringXmlProvider.ConnectionString) 
                ? Settings.Default.PostgreSqlConnectionString
                : ConnectionStringXmlProvider.ConnectionString;
            using (var connection = new NpgsqlConnection(rootConnectionString)) {
                connection.Open();
                using (var cmd = connection.CreateCommand()) {
                    // The new schema is owned by the user of this connection. Connection or
                    // permission errors escape the constructor.
                    cmd.CommandText = String.Format("CREATE SCHEMA IF NOT EXISTS {0} AUTHORIZATION {1};", QuoteIdentifier(schemeName), QuoteIdentifier(connection.UserName));
                    cmd.ExecuteNonQuery();
                }
            }
            var cs = new NpgsqlConnectionStringBuilder();
            cs.ConnectionString = rootConnectionString;
            // Unqualified table names then resolve inside the module's schema.
            cs.SearchPath = String.Format("\"{0}\"", schemeName);
            ConnectionString = cs.ToString();
        }
    }
}
