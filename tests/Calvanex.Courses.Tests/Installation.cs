using System;
using System.IO;
using JALNOTIX.Core;
using JALNOTIX.Core.Properties;
using Npgsql;

namespace CoursesTests
{
    /// <summary>
    /// One installation folder for the test run (the platform's root is fixed at its first use),
    /// and a database of its own on the server of CALVANEX_TEST_PG (dropped at the end).
    /// </summary>
    internal static class Installation
    {
        public static readonly string Root;
        public static readonly string ConnectionString;

        static Installation()
        {
            Root = Path.Combine(Path.GetTempPath(), "calvanex-courses-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "modules"));
            Environment.SetEnvironmentVariable(PlatformPaths.RootVariable, Root);
            var server = Environment.GetEnvironmentVariable("CALVANEX_TEST_PG")
                ?? "Host=127.0.0.1;Port=5555;Username=postgres;Password=postgres;Database=Calvanex";
            // A database of the run's own: the learning center's catalogue schema has a fixed name.
            var database = "calvanex_courses_tests_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // CREATE DATABASE copies template1 and fails while another session uses it: tried again.
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    Execute(server, "CREATE DATABASE " + database);
                    break;
                }
                catch (PostgresException) when (attempt < 10)
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
            ConnectionString = new NpgsqlConnectionStringBuilder(server) { Database = database }.ToString();
            Settings.Default["PostgreSqlConnectionString"] = ConnectionString;
            AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
            {
                NpgsqlConnection.ClearAllPools();
                Execute(server, "DROP DATABASE IF EXISTS " + database + " WITH (FORCE)");
            };
        }

        public static void Ensure()
        {
        }

        private static void Execute(string connectionString, string sql)
        {
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        public static object Scalar(string sql)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    return command.ExecuteScalar();
                }
            }
        }

        public static void DropSchema(string schema)
        {
            Scalar("DROP SCHEMA IF EXISTS \"" + schema + "\" CASCADE");
        }
    }
}
