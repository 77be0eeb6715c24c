/*
 * Obsolete module database context that gets every database service from the initializer's
 * resolver instead of building it. The session manager provider passed to the factory methods is
 * not used, so the resolved factories get their dependencies from whatever is registered in the
 * resolver.
 */
using System;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core.Data
{
    [Obsolete]
    public class PModuleDatabaseContext : ModuleDatabaseContextBase
    {
        private IInitializer _resolver;

        public PModuleDatabaseContext(IModuleContext moduleContext, IInitializer resolver)
            : base(moduleContext)
        {
            _resolver = resolver;
        }

        /// <summary>
        /// Each call asks the resolver again, so whether callers share one instance depends on how
        /// the resolver registers it.
        /// </summary>
        public override ISessionManager GetSessionManager() {
            return _resolver.Resolve<ISessionManager>();
        }

        public override ISchemaInitializer GetSchemaInitializer() {
            return _resolver.Resolve<ISchemaInitializer>();
        }

        public override IRepositoryFactory CreateRepositoryFactory(ISessionManagerProvider sessionManager) {
            return _resolver.Resolve<IRepositoryFactory>();
        }

        public override IUnitOfWorkFactory CreateUnitOfWorkFactory(ISessionManagerProvider sessionManager) {
            return _resolver.Resolve<IUnitOfWorkFactory>();
        }

        public override NHibernateConfigurationFactory GetConfigurationFactory() {
            return _resolver.Resolve<NHibernateConfigurationFactory>();
        }
    }
}
