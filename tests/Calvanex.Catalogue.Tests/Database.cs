using System;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Npgsql;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// The catalogue database as the program makes it: PostgreSqlConnectionFactoryFactory (here on a
    /// schema of the test's own, the way its subclasses pick theirs) and the catalogue tables created
    /// by OrmLiteCatalogueSchemaInitializer. The connection comes from CALVANEX_TEST_PG.
    /// </summary>
    public sealed class Database : PostgreSqlConnectionFactoryFactory, IDisposable
    {
        public static readonly string ConnectionString;

        static Database()
        {
            ConnectionString = Environment.GetEnvironmentVariable("CALVANEX_TEST_PG")
                ?? "Host=127.0.0.1;Port=5555;Username=postgres;Password=postgres;Database=Calvanex";
            JALNOTIX.Core.Properties.Settings.Default["PostgreSqlConnectionString"] = ConnectionString;
            var root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "calvanex-catalogue-tests-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable(JALNOTIX.Core.PlatformPaths.RootVariable, root);
        }

        /// <summary>The platform's settings and root, set once before any test uses them.</summary>
        public static void Ensure()
        {
        }

        public readonly string Schema = "CatalogueTests" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public Database()
        {
            new OrmLiteCatalogueSchemaInitializer().CreateSchema(this, true);
        }

        protected override string GetSchemaName()
        {
            return Schema;
        }

        public object Scalar(string sql)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SET search_path TO \"" + Schema + "\"; " + sql;
                    return command.ExecuteScalar();
                }
            }
        }

        public void Dispose()
        {
            DropDatabase();
        }
    }
}
