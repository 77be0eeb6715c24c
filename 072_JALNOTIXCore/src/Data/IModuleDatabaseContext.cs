/*
 * Collects a module's NHibernate database plumbing: the configuration and its factory, the session
 * factory, the schema initializer, and the repository and unit-of-work factories. Each of the two
 * factory kinds is offered both as a ready property and as a Create method that takes an
 * ISessionManagerProvider. The Create form binds a factory to a session manager other than the
 * context's own, which the context also exposes by inheriting ISessionManagerProvider.
 */
using NHibernate;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data
{
    public interface IModuleDatabaseContext : ISessionManagerProvider
    {
        IConnectionStringProviderFactory ConnectionStringProviderFactory { get; set; }

        ISessionFactory GetSessionFactory();
        ISchemaInitializer GetSchemaInitializer();

        IRepositoryFactory RepositoryFactory { get; }
        IRepositoryFactory CreateRepositoryFactory(ISessionManagerProvider sessionManager);

        IUnitOfWorkFactory UnitOfWorkFactory { get; }
        IUnitOfWorkFactory CreateUnitOfWorkFactory(ISessionManagerProvider sessionManager);

        NHibernateConfigurationFactory GetConfigurationFactory();
        NHibernateConfigurationCreateContext CreateConfigurationCreateContext();

        global::NHibernate.Cfg.Configuration GetConfiguration();
    }
}
