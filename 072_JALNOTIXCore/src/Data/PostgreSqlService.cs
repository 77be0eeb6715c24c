/*
 * Helpers for checking and creating PostgreSQL databases and schemas and for quoting identifiers
 * and literals, plus a check for two SQLite files in the platform data directory. The database
 * check and creation connect to template1 rather than the target database, since the target may
 * not exist yet. Schema names come from module and node names, and the default node maps to the
 * bare module name.
 */
using Npgsql;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;


namespace JALNOTIX.Core.Data
{
    public static class SqliteService
    {

        private const string CalvanexCatalogueDbName = "CalvanexCatalogue.db2";
        private const string CalvanexNodeDbName = "Calvanex.db2";

        /// <summary>
        /// Returns true only when both database files exist.
        /// </summary>
        public static bool CheckDbExists()
        {
            return File.Exists(Path.Combine(PlatformPaths.Default.Data, CalvanexNodeDbName)) &&
                   File.Exists(Path.Combine(PlatformPaths.Default.Data, CalvanexCatalogueDbName));
        }
    }

    public static class PostgreSqlService
    {
        private static readonly string CheckDbExistsSql = @"SELECT 1 AS result FROM pg_database WHERE datname=@dbName;";
        private static readonly string CheckSchemaExistsSqlFormat = @"SELECT 1 FROM information_schema.schemata WHERE {0};";
        private static readonly string CreateDbSqlFormat = "CREATE DATABASE {0};";


        public static bool CheckDbExists(string dbName, string connestionString = "")
        {
            // An empty string selects the default connection string built from the settings.
            var connStringBuilder = new NpgsqlConnectionStringBuilder(connestionString == "" ? PostgreSQLConnectionService.GetModifiedConnectionString() : connestionString);
            var databaseName = connStringBuilder.Database;

            // The database named in the connection string wins, and dbName is used only when that
            // name is blank. With Database=app in the string and dbName "other", the query checks
            // for "app".
            if (string.IsNullOrWhiteSpace(databaseName))
                databaseName = dbName;

            connStringBuilder.Database = "template1";//change database to 
            using (var connection = new NpgsqlConnection(connStringBuilder.ToString()))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = CheckDbExistsSql;
                    // Bound as a parameter, so the name needs no quoting.
                    command.Parameters.AddWithValue("dbName", databaseName ?? string.Empty);
                    using (NpgsqlDataReader reader = command.ExecuteReader())
                    {
                        return (reader.Read() && !reader.IsDBNull(0));
                    }
                }
            }
        }

        public static bool CheckSchemsExists(ICollection<string> schemaNames)
        {
            // An empty collection returns false without connecting.
            if (!schemaNames.Any())
                return false;

            using (var connection = PostgreSQLConnectionService.GetNpgsqlConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    var names = schemaNames.ToList();
                    // For two names this yields schema_name = @schema0 OR schema_name = @schema1,
                    // so any one existing schema makes the result true.
                    command.CommandText = string.Format(
                        CheckSchemaExistsSqlFormat,
                        string.Join(" OR ", names.Select((e, i) => $"schema_name = @schema{i}")));
                    for (int i = 0; i < names.Count; i++)
                        command.Parameters.AddWithValue("schema" + i, names[i] ?? string.Empty);

                    using (NpgsqlDataReader reader = command.ExecuteReader())
                    {
                        return (reader.Read() && !reader.IsDBNull(0));
                    }
                }
            }
        }

        public static bool CreateDb(string dbName, string connestionString = "")
        {
            var connStringBuilder = new NpgsqlConnectionStringBuilder(connestionString == "" ? PostgreSQLConnectionService.GetModifiedConnectionString() : connestionString);
            var databaseName = connStringBuilder.Database;

            // Chooses the name the same way as CheckDbExists: the connection string's database
            // wins over dbName.
            if (string.IsNullOrWhiteSpace(databaseName))
                databaseName = dbName;

            connStringBuilder.Database = "template1";//change database to 
            using (var connection = new NpgsqlConnection(connStringBuilder.ToString()))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // The database name is quoted with QuoteIdentifier because it is written into
                    // the SQL text rather than bound as a parameter.
                    command.CommandText = string.Format(CreateDbSqlFormat, QuoteIdentifier(databaseName));
                    command.ExecuteNonQuery();
                }
            }

            return false;
        }

        public static string GetSchemaNameBy(string moduleName, string nodeName)
        {
            // Whitespace-only names also count as missing.
            if (string.IsNullOrWhiteSpace(moduleName))
                throw new ArgumentNullException(nameof(moduleName));
            if (Platform.IsDefaultNodeName(nodeName))
                return moduleName;
            // Module Billing on node n2 gives the schema name Billing.n2.
            return $"{moduleName}.{nodeName}";
        }

        public static string GetSchemaNameByForDefaultModule(string nodeName)
        {
            return GetSchemaNameBy("Calvanex", nodeName);
        }

        internal static string QuoteIdentifier(string identifier)
        {
            // Wraps the name in double quotes and doubles any embedded quote, so a"b becomes
            // "a""b"; null becomes "".
            return "\"" + (identifier ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        internal static string QuoteLiteral(string value)
        {
            // Does the same for string literals with single quotes, so O'k becomes 'O''k'.
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }
    }
}
