/*
 * Gives a module its database access: the NHibernate session factory, configuration and
 * configuration factory, the schema initializer, and repository and unit-of-work factories. The
 * properties hand out ready factories. The Create methods build factories tied to a given session
 * manager provider, and since the context is itself such a provider, it can pass itself in.
 */
using FluentNHibernate;
using FluentNHibernate.Automapping;
using FluentNHibernate.Cfg;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Inspections;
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
