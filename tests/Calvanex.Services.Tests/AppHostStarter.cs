using System;
using System.Web;
using Calvanex.Service.Implementation;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.WebHost.Endpoints;

namespace Calvanex.Services.Tests
{
    /// <summary>
    /// Starts 061's CalvanexAppHost in the ASP.NET domain of the test web folder, as the program
    /// does at its start: with a module database (this assembly's module context on PostgreSQL)
    /// and no report engine. Registered in the folder's Web.config before ServiceStack's module.
    /// </summary>
    public class AppHostStarter : IHttpModule
    {
        private static readonly object Lock = new object();

        private class Database : ModuleDatabaseContextBase
        {
            public Database(IModuleContext moduleContext) : base(moduleContext) { }
            public override IRepositoryFactory CreateRepositoryFactory(ISessionManagerProvider sessionManager) { return new NHibernateRepositoryFactory(sessionManager); }
            public override IUnitOfWorkFactory CreateUnitOfWorkFactory(ISessionManagerProvider sessionManager) { return new NHibernateUnitOfWorkFactory(sessionManager); }
            public override NHibernateConfigurationFactory GetConfigurationFactory() { return new NHibernateConfigurationFactory(); }
            public override ISessionManager GetSessionManager() { return new DefaultSessionManager(this); }
        }

        public void Init(HttpApplication application)
        {
            lock (Lock)
            {
                if (AppHostBase.Instance != null)
                    return;
                var node = new NodeData(Guid.NewGuid(), "services", "test");
                var context = new PModuleContextFactory().CreateContext(node, typeof(AppHostStarter).Assembly, ModuleLoadFlags.None, ModuleDatabaseProvider.PostgreSql);
                new CalvanexAppHost(new Database(context), null).Init();
            }
        }

        public void Dispose()
        {
        }
    }
}
