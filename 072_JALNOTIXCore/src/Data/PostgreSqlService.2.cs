/*
 * Static helpers that check for and create PostgreSQL databases and schemas, and derive a module's
 * schema name. Each check opens its own connection from the configured settings string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using JALNOTIX.Core.Properties;

namespace JALNOTIX.Core.Data
{
    public static class PostgreSqlService
    {
        private static readonly String CheckDbExistsSql = "SELECT 1 AS result FROM pg_database WHERE datname=@datname;";
        private static readonly String CheckSchemaExistsSqlFormat = "SELECT 1 FROM information_schema.schemata WHERE {0};";
        private static readonly String CreateDbSqlFormat = "CREATE DATABASE \"{0}\";";

        public static bool CheckDbExists(String DbName) {
            // The check connects to the "postgres" maintenance database, because the database
            // being looked for may not exist yet.
            var cs = new NpgsqlConnectionStringBuilder(Settings.Default.PostgreSqlConnectionString);
            cs.Database = "postgres";
            using (var dbConnection = new NpgsqlConnection(cs.ToString())) {
                dbConnection.Open();
                using (var cmd = dbConnection.CreateCommand()) {
                    cmd.CommandText = CheckDbExistsSql;
                    cmd.Parameters.AddWithValue("datname", (object)DbName ?? DBNull.Value);
                    using (var dataReader = cmd.ExecuteReader()) {
                        return dataReader.Read() && !dataReader.IsDBNull(0);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for an empty collection. Otherwise it returns true only when every
        /// distinct name exists.
        /// </summary>
        public static bool CheckSchemsExists(ICollection<String> SchemaNames) {
            if (!SchemaNames.Any()) {
                return false;
            }
            var cs = new NpgsqlConnectionStringBuilder(Settings.Default.PostgreSqlConnectionString);
            using (var dbConnection = new NpgsqlConnection(cs.ToString())) {
                dbConnection.Open();
                using (var cmd = dbConnection.CreateCommand()) {
                    // Duplicates are removed so the row count can be compared with the name count.
                    // For example, [a, b, a] gives two parameters, schema_name = @schema0 OR
                    // schema_name = @schema1, and true only when two rows come back.
                    var names = SchemaNames.Distinct().ToList();
                    var paramQuery = String.Join(" OR ", names.Select((e, i) => String.Format("schema_name = @schema{0}", i)));
                    cmd.CommandText = String.Format(CheckSchemaExistsSqlFormat, paramQuery);
                    for (int i = 0; i < names.Count; i++) {
                        // A null name is bound as NULL, and an equality test with NULL never
                        // matches a row, so any null name makes the result false.
                        cmd.Parameters.AddWithValue("schema" + i, (object)names[i] ?? DBNull.Value);
                    }
                    using (var dataReader = cmd.ExecuteReader()) {
                        var found = 0;
                        while (dataReader.Read()) {
                            found++;
                        }
                        return found == names.Count;
                    }
                }
            }
        }

        public static bool CreateDb(String DbName) {
            var cs = new NpgsqlConnectionStringBuilder(Settings.Default.PostgreSqlConnectionString);
            // Clearing Database leaves the target database out of the connection string, because
            // the database being created cannot be connected to yet.
            cs.Database = null;
            using (var dbConnection = new NpgsqlConnection(cs.ToString())) {
                dbConnection.Open();
                using (var cmd = dbConnection.CreateCommand()) {
                    // Double quotes in the name are doubled before it is placed inside the quoted
                    // identifier. The method returns false even after a successful CREATE, and a
                    // failure throws instead.
                    cmd.CommandText = String.Format(CreateDbSqlFormat, (DbName ?? "").Replace("\"", "\"\""));
                    cmd.ExecuteNonQuery();
                }
            }
            return false;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null, empty or whitespace-only name; any other name
        /// is returned unchanged as the schema name.
        /// </summary>
        public static string GetSchemaNameBy(string moduleName) {
            if (String.IsNullOrWhiteSpace(moduleName)) {
                throw new ArgumentNullException("moduleName");
            }
            return String.Format("{0}", moduleName);
        }
    }
}
