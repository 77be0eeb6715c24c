/*
 * Runs against PostgreSQL as set up by Installation.Ensure. Each test instance gets a random node,
 * and the module name joined to the node name is the schema the tests create and Dispose drops
 * with CASCADE. CreateDatabase builds a module context for the node, wraps it in a context that
 * wires NHibernate repositories, units of work and a default session manager, and exports the
 * mapped tables. The tests check the schema on the search path, commit and rollback through units
 * of work, and that a native connection stays usable after queries that stop early or throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Npgsql;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace JALNOTIX.Core.Tests
{
    /// <summary>
    /// The module's database on PostgreSQL, wired as the program's module database contexts wire
    /// it: a schema per module and node, NHibernate sessions and units of work over it. Each test
    /// uses a node (and so a schema) of its own and drops it at the end.
    /// </summary>
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// "t" plus the first eight hex digits of a new GUID gives each test instance a short node
        /// name of its own.
        /// </summary>
        private readonly NodeData _node = new NodeData(Guid.NewGuid(), "t" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
        private readonly string _schema;

        public DatabaseTests()
        {
            // Called first in every test's constructor, before the schema name is built.
            Installation.Ensure();
            // The schema name holds a dot, so the SQL below wraps it in double quotes to make it
            // one identifier.
            _schema = Installation.ModuleName + "." + _node.Name;
        }

        /// <summary>
        /// Each override supplies one NHibernate piece: repositories, units of work, configuration
        /// and the session manager.
        /// </summary>
        private class TestDatabaseContext : ModuleDatabaseContextBase
        {
            public TestDatabaseContext(IModuleContext moduleContext) : base(moduleContext) { }
            public override IRepositoryFactory CreateRepositoryFactory(ISessionManagerProvider sessionManager) { return new NHibernateRepositoryFactory(sessionManager); }
            public override IUnitOfWorkFactory CreateUnitOfWorkFactory(ISessionManagerProvider sessionManager) { return new NHibernateUnitOfWorkFactory(sessionManager); }
            public override NHibernateConfigurationFactory GetConfigurationFactory() { return new NHibernateConfigurationFactory(); }
            public override ISessionManager GetSessionManager() { return new DefaultSessionManager(this); }
        }

        private TestDatabaseContext CreateDatabase()
        {
            // The module context is created for this test's node, with this test assembly as the
            // module assembly.
            var context = new PModuleContextFactory().CreateContext(_node, typeof(DatabaseTests).Assembly, ModuleLoadFlags.None, ModuleDatabaseProvider.PostgreSql);
            var database = new TestDatabaseContext(context);
            // Create(false, true) does not echo the DDL to the console but does run it against the
            // database.
            new SchemaExport(database.GetConfiguration()).Create(false, true);
            return database;
        }

        private int CountNotes()
        {
            using (var connection = new NpgsqlConnection(Installation.ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // Counts over a separate Npgsql connection, apart from NHibernate sessions, so
                    // only committed rows are seen.
                    command.CommandText = "SELECT count(*) FROM \"" + _schema + "\".testnote";
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            }
        }

        [Fact]
        public void ConnectionStringProvider_CreatesTheNodesSchemaAndSearchesIt()
        {
            // The provider for this node is expected to create the schema and put it first on the
            // search path, which is what current_schema() reports.
            var provider = new PostgreSqlConnectionStringProviderFactory(Installation.ModuleName).CreateProvider(_node.Name);

            Assert.True(provider.DatabaseExists);
            using (var connection = new NpgsqlConnection(provider.ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT current_schema()";
                    Assert.Equal(_schema, command.ExecuteScalar());
                }
            }
        }

        [Fact]
        public void UnitOfWork_CommitsWhatItSaved_AndRollsBackWhatItDidNotCommit()
        {
            var database = CreateDatabase();
            var sessions = new LocalSessionManagerProvider(database.GetSessionManager());

            using (var uow = database.UnitOfWorkFactory.CreateWrite())
            {
                sessions.GetSessionManager().Get().Save(new TestNote { Text = "kept" });
                // Only this unit commits; the next one is disposed without Commit, and its note is
                // expected to be rolled back.
                uow.Commit();
            }
            using (database.UnitOfWorkFactory.CreateWrite())
            {
                sessions.GetSessionManager().Get().Save(new TestNote { Text = "dropped" });
            }
            // The session is released before the rows are counted and read back through a read
            // unit.
            sessions.GetSessionManager().Release();

            Assert.Equal(1, CountNotes());
            using (database.UnitOfWorkFactory.CreateRead())
                Assert.Equal(new[] { "kept" }, sessions.GetSessionManager().Get().Query<TestNote>().Select(n => n.Text).ToArray());
        }

        [Fact]
        public void ReadUnitOfWork_RefusesToCommit()
        {
            var database = CreateDatabase();
            // A read unit is expected to throw InvalidOperationException on Commit.
            using (var uow = database.UnitOfWorkFactory.CreateRead())
                Assert.Throws<InvalidOperationException>(() => uow.Commit());
        }

        [Fact]
        public void NativeConnection_ListLeftEarlyOrMappingThatThrows_LeavesTheConnectionFreeForTheNextQuery()
        {
            using (var connection = new NpgsqlConnection(Installation.ConnectionString))
            {
                connection.Open();
                var native = new NativeDbConnectionBasedOnDbConnection(connection);

                // First() reads one of three rows; the next query on the same connection can only
                // run if that reader was closed.
                Assert.Equal(1, native.GetList("SELECT generate_series(1, 3)", r => r.GetInt32(0)).First());
                // The dictionary binds @from to 2, so the series starts at 2.
                Assert.Equal(2, native.GetList("SELECT generate_series(@from, 3)", new Dictionary<string, object> { { "from", 2 } }, r => r.GetInt32(0)).First());
                // GetInt32 on a NULL throws; ThrowsAny also accepts derived exception types.
                Assert.ThrowsAny<InvalidCastException>(() => native.GetSingle("SELECT NULL::int", r => r.GetInt32(0)));
                // The overload without a mapper is expected to throw InvalidCastException for an
                // untyped NULL column.
                Assert.Throws<InvalidCastException>(() => native.GetList("SELECT NULL"));
                // After two throwing calls, the same connection must still answer.
                Assert.Equal(4, native.UniqueResult("SELECT 4"));
            }
        }

        /// <summary>
        /// IF EXISTS lets Dispose also run after tests that never create the schema, such as the
        /// native connection test; CASCADE drops its tables as well.
        /// </summary>
        public void Dispose()
        {
            using (var connection = new NpgsqlConnection(Installation.ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "DROP SCHEMA IF EXISTS \"" + _schema + "\" CASCADE";
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
