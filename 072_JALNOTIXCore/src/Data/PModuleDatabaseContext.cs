/*
 * Module database context that gets each database service by resolving it from the injected
 * IInitializer. These services are the session manager, schema initializer, repository factory,
 * unit of work factory and NHibernate configuration factory.
 */
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core.Data
{
    /// <summary>
    /// Обеспечивает базу данных модуля
    /// </summary>
    [System.Obsolete]
    public class PModuleDatabaseContext : ModuleDatabaseContextBase
    {
        /// <summary>
        /// Every Get and Create method resolves from this container. Whether repeated calls share
        /// one instance depends on how each service was registered.
        /// </summary>
        private IInitializer _resolver;

        public PModuleDatabaseContext(IModuleContext moduleContext, IInitializer resolver)
            : base(moduleContext)
        {
            _resolver = resolver;
        }

        public override ISessionManager GetSessionManager()
        {
            return _resolver.Resolve<ISessionManager>();
        }

        public override ISchemaInitializer GetSchemaInitializer()
        {
            return _resolver.Resolve<ISchemaInitializer>();
        }

        public override IRepositoryFactory CreateRepositoryFactory(ISessionManagerProvider sessionManager)
        {
            return _resolver.Resolve<IRepositoryFactory>();
        }

        public override IUnitOfWorkFactory CreateUnitOfWorkFactory(ISessionManagerProvider sessionManager)
        {
            return _resolver.Resolve<IUnitOfWorkFactory>();
        }

        public override NHibernateConfigurationFactory GetConfigurationFactory()
        {
            return _resolver.Resolve<NHibernateConfigurationFactory>();
        }
    }
}
