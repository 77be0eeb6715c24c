/*
 * Provides an xUnit collection fixture that loads the briefing module once as the executing module
 * on its own node. Its schema is built the same way BriefingStoreTests builds one. Tests in the
 * "executing briefing module" collection share this module and its schema until Dispose releases
 * the session and drops the schema. Scalar runs SQL against that schema through a separate
 * connection.
 */
using System;
using System.IO;
using Calvanex.Briefing.Domain;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// The briefing module loaded as the executing module (as the update runs it; one a process) on
    /// a node of its own, its schema made by the module's automapping and schema initializer.
    /// </summary>
    public class ExecutingBriefingModule : IDisposable
    {
        public readonly BriefingModule Module;
        public readonly string Schema;

        public ExecutingBriefingModule()
        {
            Installation.Ensure();
            // The node name is "p" plus eight hex characters, a prefix that differs from the "b"
            // nodes of BriefingStoreTests.
            var node = new NodeData(Guid.NewGuid(), "p" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
            // Unlike BriefingStoreTests, the module is loaded with the ExecutingModule flag as
            // well as Local.
            Module = (BriefingModule)new BriefingModuleFactory().CreateModule(node, typeof(ExecutingBriefingModule).Assembly, ModuleLoadFlags.ExecutingModule | ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
            Schema = Module.Context.Name + "." + node.Name;
            // Creates the module's folder on disk, which the fixture needs to exist.
            Directory.CreateDirectory(Module.Context.Location);

            var database = (BriefingModuleDatabaseContext)Module.Database;
            new SchemaExport(database.GetConfiguration()).Create(false, true);
            database.GetSchemaInitializer().InitializeBeforeNodeCreated(node, "ru-RU", database.GetSessionManager(), database.UnitOfWorkFactory, database.RepositoryFactory);
            database.GetSessionManager().Release();
        }

        /// <summary>
        /// Sets the search path and runs the SQL in one command on one connection, so unqualified
        /// table names resolve to this schema.
        /// </summary>
        public object Scalar(string sql)
        {
            return Installation.Scalar("SET search_path TO \"" + Schema + "\"; " + sql);
        }

        public void Dispose()
        {
            ((ISessionManagerProvider)Module.Database).GetSessionManager().Release();
            Installation.DropSchema(Schema);
        }
    }

    /// <summary>
    /// Ties the collection name to the fixture so xUnit creates one instance for every test class
    /// in that collection.
    /// </summary>
    [CollectionDefinition("executing briefing module")]
    public class ExecutingBriefingModuleCollection : ICollectionFixture<ExecutingBriefingModule>
    {
    }
}
