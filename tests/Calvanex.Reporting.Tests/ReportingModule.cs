/*
 * Sets up, once per test process, the executing module the report classes use. The static
 * constructor points the platform root at a fresh temp folder, picks the PostgreSQL connection and
 * creates a module on a random node. It then builds that node's schema tables from the cached
 * company mapping alone. Tests call Ensure to trigger this before touching reporting code, and
 * Execute to run raw SQL inside the module's schema. The schema is dropped with CASCADE when the
 * process exits.
 */
using System;
using System.IO;
using Calvanex.Domain.Exam.NHibernate.Schema.Mapping;
using FluentNHibernate.Cfg;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Properties;
using Npgsql;
using NHibernate.Tool.hbm2ddl;

namespace Calvanex.Reporting.Tests
{
    /// <summary>
    /// The executing module the report classes run in (they read PContext.ExecutingModule's
    /// database): one for the test run, on a node (and so a schema) of its own on the PostgreSQL
    /// of CALVANEX_TEST_PG, with the exam part's cached company table the test reports read.
    /// </summary>
    internal static class ReportingModule
    {
        public static readonly string ConnectionString;
        /// <summary>
        /// 'r' plus eight hex digits gives each run its own node name, and so its own schema and
        /// reports folder.
        /// </summary>
        public static readonly NodeData Node = new NodeData(Guid.NewGuid(), "r" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
        public static readonly IModule Module;
        /// <summary>
        /// Joins the module context name and node name with a dot, which is why every SQL use wraps
        /// it in double quotes.
        /// </summary>
        public static readonly string Schema;

        static ReportingModule()
        {
            // The root variable is set before CreateModule runs, so anything reading platform
            // paths during module creation sees this temp folder.
            var root = Path.Combine(Path.GetTempPath(), "calvanex-reporting-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "modules"));
            Environment.SetEnvironmentVariable(PlatformPaths.RootVariable, root);
            // Falls back to a local server when CALVANEX_TEST_PG is unset.
            ConnectionString = Environment.GetEnvironmentVariable("CALVANEX_TEST_PG")
                ?? "Host=127.0.0.1;Port=5555;Username=postgres;Password=postgres;Database=Calvanex";
            Settings.Default["PostgreSqlConnectionString"] = ConnectionString;

            // ExecutingModule makes this the module the report classes read their database from.
            // The factory chain below gives it a database context that maps only the cached
            // company table.
            Module = new TestModuleFactory().CreateModule(Node, typeof(ReportingModule).Assembly, ModuleLoadFlags.ExecutingModule | ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
            Schema = Module.Context.Name + "." + Node.Name;
            var database = (ModuleDatabaseContextBase)Module.Database;
            // SchemaExport.Create(false, true) does not echo the script but executes it, dropping
            // and creating the mapped tables in the node's schema.
            new SchemaExport(database.GetConfiguration()).Create(false, true);
            // Runs through Execute, so the connection still uses ConnectionString after all tests
            // have finished.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Execute("DROP SCHEMA IF EXISTS \"" + Schema + "\" CASCADE");
        }

        /// <summary>
        /// Empty on purpose: calling any static member runs the static constructor exactly once,
        /// and that constructor does all the setup.
        /// </summary>
        public static void Ensure()
        {
        }

        public static void Execute(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // Prefixing search_path lets callers use unqualified table names that resolve
                    // inside the module's schema. The SQL text is appended after it, so several
                    // statements can be sent in one call.
                    command.CommandText = "SET search_path TO \"" + Schema + "\"; " + sql;
                    for (var i = 0; i < values.Length; i++) command.Parameters.AddWithValue("p" + i, values[i]);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Overrides only module creation, so CreateModule returns a TestModule with this test's
        /// database context.
        /// </summary>
        private class TestModuleFactory : ModuleFactory
        {
            protected override IModule CreateModule(IModuleContext context, IModuleKernel kernel)
            {
                return new TestModule(context, kernel);
            }
        }

        private class TestModule : PModule
        {
            public TestModule(IModuleContext context, IModuleKernel kernel) : base(context, kernel) { }

            protected override IModuleDatabaseContext CreateDatabaseContext()
            {
                return new TestDatabaseContext(Context);
            }
        }

        private class TestDatabaseContext : ModuleDatabaseContextBase
        {
            public TestDatabaseContext(IModuleContext moduleContext) : base(moduleContext) { }
            public override IRepositoryFactory CreateRepositoryFactory(ISessionManagerProvider sessionManager) { return new NHibernateRepositoryFactory(sessionManager); }
            public override IUnitOfWorkFactory CreateUnitOfWorkFactory(ISessionManagerProvider sessionManager) { return new NHibernateUnitOfWorkFactory(sessionManager); }
            /// <summary>
            /// Supplies the configuration factory below, so SchemaExport and the unit-of-work
            /// factory see just the cached company mapping.
            /// </summary>
            public override NHibernateConfigurationFactory GetConfigurationFactory() { return new CompaniesConfigurationFactory(); }
            public override ISessionManager GetSessionManager() { return new DefaultSessionManager(this); }
        }

        private class CompaniesConfigurationFactory : NHibernateConfigurationFactory
        {
            protected override void ConfigureMapping(NHibernateConfigurationCreateContext ctx, MappingConfiguration mapping)
            {
                // Registers only CachedCompanySchemaMap. It applies the database-specific
                // conventions and then the factory's own SetConventions, so the table and column
                // naming matches what the report engine queries.
                mapping.FluentMappings.Add<CachedCompanySchemaMap>()
                    .Conventions.Setup(ctx.DbConfiguration.SetupSpecificConventions)
                    .Conventions.Setup(SetConventions);
            }
        }
    }
}
