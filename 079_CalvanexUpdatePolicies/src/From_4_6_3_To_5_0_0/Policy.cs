using Calvanex.Core.Update;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Common.Nodes;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using log4net;
using ServiceStack.OrmLite;
using System;
using System.IO;
using System.Linq;
using JALNOTIX.Core.Properties;
using Calvanex.Core;
using Npgsql;
using NHibernate;
using NHibernate.Context;
using NHibernate.Cfg;
using System.Xml.Schema;

namespace Calvanex.UpdatePolicies.From_4_6_3_To_5_0_0
{
    /* Приведения базы каталога к версии 17 */
    [Policy("4.6.3", "5.0.0", 1, CatalogueSchemaVersion = 17, ExamSchemaVersion = 27)]
    public class Policy : PolicyBase
    {
        private const string ModuleName = "Calvanex";

        public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        protected override void PreviouslyUpdateModification(IModule module)
        {
            NodeData currentNodeData = module.Context.NodeData;
            // All nodes are migrated from this one pass on the default node; other nodes are
            // reached through the repository loop below.
            if (!Platform.IsDefaultNodeId(currentNodeData.Id))
                return;

            // Windows executables carry ".exe"; on other platforms the bare file name is used.
            string executableExt = Platform.IsWindows ? ".exe" : "";

            string migrationUtilExec = Path.Combine(PlatformPaths.Default.Tools, "SQLiteToPostgre", "SQLiteToPostgre" + executableExt);

            string sqlite3exec = Path.Combine(PlatformPaths.Default.Root, "sqlite3" + executableExt);

            string psqlExec = Path.Combine(PlatformPaths.Default.PostgreSQL, "bin", "psql" + executableExt);

            // The module's data goes into a schema named from this node and "Calvanex", while the
            // catalogue goes into the fixed schema below.
            string pgSchema = NodeData.GetSchemaNameBy(currentNodeData, ModuleName);

            string pgSchemaCalvanexCatalogue = "CalvanexCatalogue";

            string platformOfNodeData = PlatformPaths.OfNode(currentNodeData.Name).Data;

            string calvanexDb = Path.Combine(platformOfNodeData, "Calvanex.db2");

            NpgsqlConnectionStringBuilder psqlConnectionString = new NpgsqlConnectionStringBuilder(JALNOTIX.Core.Properties.Settings.Default.PostgreSqlConnectionString);

            // User, password and database are percent-escaped so characters such as '@' or ':'
            // cannot split the URI; for example, a password "p@ss" becomes "p%40ss". A null value
            // becomes an empty string.
            string pgconnstring = $"postgresql://{Uri.EscapeDataString(psqlConnectionString.Username ?? "")}:{Uri.EscapeDataString(psqlConnectionString.Password ?? "")}@{psqlConnectionString.Host}:{psqlConnectionString.Port}/{Uri.EscapeDataString(psqlConnectionString.Database ?? "")}";

            MigrateDb(migrationUtilExec, sqlite3exec, calvanexDb, psqlExec, pgconnstring, pgSchema);

            if (Platform.IsDefaultNodeId(currentNodeData.Id))
            {
                // The catalogue file name matches its target schema, so CalvanexCatalogue.db2 goes
                // into schema CalvanexCatalogue.
                string calvanexCatalogue = Path.Combine(platformOfNodeData, pgSchemaCalvanexCatalogue + ".db2");

                MigrateDb(migrationUtilExec, sqlite3exec, calvanexCatalogue, psqlExec, pgconnstring, pgSchemaCalvanexCatalogue);
            }

            //получаем локальные ноды приложения
            foreach (var localNode in new OrmLiteNodeRepository(ConnectionFactory).GetAll().OfType<LocalNode>().Where(_ => !Platform.IsDefaultNodeId(_.Id)))
            {
                pgSchema = NodeData.GetSchemaNameBy(localNode.Name, ModuleName);

                platformOfNodeData = PlatformPaths.OfNode(localNode.Name).Data;

                calvanexDb = Path.Combine(platformOfNodeData, "Calvanex.db2");

                // This runs before MigrateDb, so the node's schema already holds the
                // NHibernate-created and initialized tables when the tool writes into it.
                GenerateLocalNodeSchema(module.Database, localNode);

                MigrateDb(migrationUtilExec, sqlite3exec, calvanexDb, psqlExec, pgconnstring, pgSchema);
            }
        }
        /// <summary>
        /// Builds an NHibernate configuration on the node's own connection string, creates the
        /// tables, then runs the module's schema initializer for the node with the culture "ru-RU".
        /// </summary>
        private static void GenerateLocalNodeSchema(IModuleDatabaseContext dbContext, LocalNode n)
        {
            IConnectionStringProvider connectionStringProvider = dbContext.ConnectionStringProviderFactory.CreateProvider(n.Name);

            NHibernateConfigurationFactory nHibernateConfigurationFactory = dbContext.GetConfigurationFactory();

            NHibernateConfigurationCreateContext configurationCreateContext = dbContext.CreateConfigurationCreateContext();

            configurationCreateContext.SessionContext = typeof(CallSessionContext);

            NHibernate.Cfg.Configuration nHibernateConfiguration = nHibernateConfigurationFactory.CreateConfiguration(configurationCreateContext, connectionStringProvider).BuildConfiguration();

            NHibernate.Tool.hbm2ddl.SchemaExport schemaExport = new NHibernate.Tool.hbm2ddl.SchemaExport(nHibernateConfiguration);

            // The first argument keeps the DDL script off the console; the second executes it
            // against the database.
            schemaExport.Create(false, true);

            // The session factory exists only for the initializer call and is disposed right after
            // it.
            using (ISessionFactory sessionFactory = nHibernateConfiguration.BuildSessionFactory())
            {
                DefaultSessionManager sessionManager = new DefaultSessionManager(sessionFactory);

                LocalSessionManagerProvider sessionManagerProvider = new LocalSessionManagerProvider(sessionManager);

                IUnitOfWorkFactory unitOfWorkFactory = dbContext.CreateUnitOfWorkFactory(sessionManagerProvider);

                IRepositoryFactory repositoryFactory = dbContext.CreateRepositoryFactory(sessionManagerProvider);

                ISchemaInitializer schemaInitializer = dbContext.GetSchemaInitializer();

                // The NodeData is rebuilt from the LocalNode's id, name and distribution label,
                // because the initializer works on NodeData.
                NodeData nodeData = new NodeData(n.Id, n.Name, n.DistributionLabel);

                schemaInitializer.InitializeBeforeNodeCreated(nodeData, "ru-RU", sessionManager, unitOfWorkFactory, repositoryFactory);
            }
        }
        /// <summary>
        /// This runs the external tool once per database file. A non-zero exit code is logged,
        /// together with the tool's output and error text, and then stops the update.
        /// </summary>
        private void MigrateDb(string migrationUtilPath, string sqlite3Exe, string calvanexDb, string psqlExe, string pgconnstr, string pgSchema)
        {
            // Each value is wrapped in double quotes, with any inner quotes backslash-escaped, so
            // a path containing spaces still reaches the tool as one argument.
            string arguments =
                $"--sqlite3exec \"{EscapeArgument(sqlite3Exe)}\" " +
                $"--calvanexDb \"{EscapeArgument(calvanexDb)}\" " +
                $"--psqlexec \"{EscapeArgument(psqlExe)}\" " +
                $"--pgconnstr \"{EscapeArgument(pgconnstr)}\" " +
                $"--pgschema \"{EscapeArgument(pgSchema)}\"";

            int errorCode = ProcessUtil.ExecuteProcess(migrationUtilPath, arguments, out string output, out string error, true);

            if (errorCode != 0)
            {
                // The connection string carries the password, so the logged copy replaces it with
                // "***". The search uses its escaped form because that is the form it takes inside
                // the arguments.
                string loggedArguments = arguments;
                if (!string.IsNullOrEmpty(pgconnstr))
                    loggedArguments = arguments.Replace(EscapeArgument(pgconnstr), "***");

                Log.ErrorFormat("Failed to execute process {0} with args {1}. Terminating.", migrationUtilPath, loggedArguments);
                Log.ErrorFormat("Output was: {0}", output);
                Log.ErrorFormat("Error was: {0}", error);
                // The exception names only the file and the schema, and leaves the connection
                // string out.
                throw new InvalidOperationException($"Migration of {calvanexDb} into schema {pgSchema} failed with exit code {errorCode}.");
            }
        }

        /// <summary>
        /// Puts a backslash before each double quote, so a"b becomes a\"b. A null passes through
        /// unchanged and is interpolated as empty text.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            return value?.Replace("\"", "\\\"");
        }
    }
}
