/*
 * Checks the catalogue service in two ways: a pure split of a course number into code and version,
 * and an import run against a throwaway PostgreSQL database. The import test creates a uniquely
 * named database and points the platform's connection setting at it. It then builds the catalogue
 * schema there, writes a JSON catalogue into the platform data folder and runs Update on that
 * file. The finally block restores the setting, clears the Npgsql pools and drops the database.
 * Execute runs one statement on the server database named by Database.ConnectionString.
 */
using System;
using System.IO;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using JALNOTIX.Core;
using Npgsql;
using Xunit;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// The course code and version that the catalogue reads from a material's course number.
    /// </summary>
    public class CatalogueServiceTests
    {
        /// <summary>
        /// Three cases: a version after a dot, a digit written straight after the six-character
        /// code, and no suffix, which reads as version 0.
        /// </summary>
        [Theory]
        [InlineData("ABC123.4", "ABC123", 4)]
        [InlineData("ABC1232", "ABC123", 2)]
        [InlineData("ABC123", "ABC123", 0)]
        public void GetCodeAndVersion_SplitsTheCourseNumber(string courseNumber, string code, int version)
        {
            Assert.Equal((code, version), CatalogueService.GetCodeAndVersion(courseNumber));
        }

        [Fact]
        public void Update_KeepsTheHighestVersionOfEachCode_WhenALowerOneComesFirst()
        {
            // Ensure has an empty body, but calling it runs Database's static constructor first,
            // so the connection setting and platform root are set before anything below uses them.
            Database.Ensure();
            // The name is a fixed prefix plus twelve lowercase hex characters, so it can go into
            // CREATE and DROP unquoted.
            var name = "catalogue_service_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Execute("CREATE DATABASE " + name);
            try
            {
                // Only the database name changes; host and credentials stay those of
                // Database.ConnectionString.
                JALNOTIX.Core.Properties.Settings.Default["PostgreSqlConnectionString"] = new NpgsqlConnectionStringBuilder(Database.ConnectionString) { Database = name }.ToString();
                new OrmLiteCatalogueSchemaInitializer().CreateSchema(new PostgreSqlConnectionFactoryFactory(), false);
                Directory.CreateDirectory(PlatformPaths.Default.Data);
                // The materials arrive as versions 1, 3 and 2, so the last one seen is lower than
                // the highest.
                File.WriteAllText(Path.Combine(PlatformPaths.Default.Data, name + ".json"),
                    "{\"Nodes\":[{\"Name\":\"Area\",\"Materials\":[{\"Code\":\"ABC123.1\"},{\"Code\":\"ABC123.3\"},{\"Code\":\"ABC123.2\"}]}]}");

                CatalogueService.Update(name + ".json");

                // Item3 must be 3, the highest version, not 2, the last one read.
                Assert.Equal(3, CatalogueService.GetLastVersionAndIconMaterialByCodeDictionary()["ABC123"].Item3);
            }
            finally
            {
                JALNOTIX.Core.Properties.Settings.Default["PostgreSqlConnectionString"] = Database.ConnectionString;
                // PostgreSQL will not drop a database that still has open connections, and pooled
                // connections left by Update would count as open.
                NpgsqlConnection.ClearAllPools();
                Execute("DROP DATABASE IF EXISTS " + name);
            }
        }

        private static void Execute(string sql)
        {
            using (var connection = new NpgsqlConnection(Database.ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                    command.ExecuteNonQuery();
            }
        }
    }
}
