using System;
using System.IO;
using JALNOTIX.Core;
using JALNOTIX.Core.Properties;
using Npgsql;

namespace Calvanex.ExamDomain.Tests
{
    /// <summary>
    /// One installation folder for the test run (the platform's root is fixed at its first use, so
    /// every test class calls Ensure first), and the database from CALVANEX_TEST_PG.
    /// </summary>
    internal static class Installation
    {
        public static readonly string Root;
        public static readonly string ConnectionString;

        static Installation()
        {
            Root = Path.Combine(Path.GetTempPath(), "calvanex-exam-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "modules"));
            Environment.SetEnvironmentVariable(PlatformPaths.RootVariable, Root);
            ConnectionString = Environment.GetEnvironmentVariable("CALVANEX_TEST_PG")
                ?? "Host=127.0.0.1;Port=5555;Username=postgres;Password=postgres;Database=Calvanex";
            Settings.Default["PostgreSqlConnectionString"] = ConnectionString;
        }

        public static void Ensure()
        {
        }

        public static void DropSchema(string schema)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "DROP SCHEMA IF EXISTS \"" + schema + "\" CASCADE";
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
