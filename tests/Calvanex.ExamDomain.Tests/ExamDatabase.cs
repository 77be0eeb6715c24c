using System;
using System.Linq;
using Calvanex.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Tool.hbm2ddl;

namespace Calvanex.ExamDomain.Tests
{
    /// <summary>
    /// The exam database on a node (and so a schema) of the test's own: Calvanex.dll's fluent class
    /// maps (032: exam attempts with their cached employee, group, course, tickets, questions and
    /// answers) in the platform's NHibernate configuration, the tables made by SchemaExport. (The
    /// learning-center module's full configuration also automaps its entities; that automapping
    /// still stops at BriefingIntroResult.Briefing, an entity of the briefing module.)
    /// </summary>
    internal sealed class ExamDatabase : IDisposable
    {
        /// <summary>
        /// A module without plug-ins: only the module's own entities are mapped.
        /// </summary>
        private sealed class EmptyPlugins : Calvanex.Core.IModulePluginsContext
        {
            public Calvanex.Core.PluginCollector Collector => throw new NotSupportedException();
            public System.Collections.Generic.IEnumerable<Calvanex.Core.PluginModule> GetPlugins() => Enumerable.Empty<Calvanex.Core.PluginModule>();
            public Calvanex.Core.Extensibility.IExtender GetExtender() => throw new NotSupportedException();
            public void RegisterRoutes(Calvanex.Core.Routing.CalvanexAreaCollection areas, System.Web.Routing.RouteCollection routes) => throw new NotSupportedException();
            public void RegisterModuleAndPlugins() => throw new NotSupportedException();
            public void MountResources(JALNOTIX.Core.Packing.IMountPoint mountPoint) => throw new NotSupportedException();
        }

        /// <summary>
        /// The platform's fluent configuration over Calvanex.dll: its class maps (032's exam schema)
        /// without the learning-center automapping.
        /// </summary>
        private sealed class DatabaseContext : CalvanexModuleDatabaseContext
        {
            public DatabaseContext(IModuleContext moduleContext) : base(moduleContext, new EmptyPlugins()) { }

            protected override NHibernateConfigurationFactory CreateConfigurationFactory()
            {
                return new NHibernateConfigurationFactory();
            }
        }

        private readonly NodeData _node = new NodeData(Guid.NewGuid(), "x" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
        private readonly DatabaseContext _context;

        public ExamDatabase()
        {
            Installation.Ensure();
            var moduleContext = new PModuleContextFactory().CreateContext(_node, typeof(NHibernateAttemptFactory).Assembly, ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
            Schema = moduleContext.Name + "." + _node.Name;
            _context = new DatabaseContext(moduleContext);
            new SchemaExport(_context.GetConfiguration()).Create(false, true);
            Sessions = new LocalSessionManagerProvider(_context.GetSessionManager());
            Repositories = _context.CreateRepositoryFactory(Sessions);
            UnitsOfWork = _context.CreateUnitOfWorkFactory(Sessions);
        }

        public string Schema { get; }

        public ISessionManagerProvider Sessions { get; }

        public IRepositoryFactory Repositories { get; }

        public IUnitOfWorkFactory UnitsOfWork { get; }

        /// <summary>
        /// Ends the session, so what is read next comes from the database.
        /// </summary>
        public void Release()
        {
            Sessions.GetSessionManager().Release();
        }

        public void Dispose()
        {
            Release();
            Installation.DropSchema(Schema);
        }
    }
}
