/*
 * Builds an NHibernate data context for a named node on PostgreSQL. Each Create call makes a fresh
 * configuration, session factory and session manager, and caches nothing. The unit-of-work factory
 * and repository factory it returns share that one session manager.
 */
using System.Linq;
using System.Reflection;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter {
	public class LearningCenterConfigurationFactoryForLocalNodes : LearningCenterConfigurationFactory {
		/// <summary>
		/// Enumerable.Repeat with a count of 1 limits entity mapping to exactly the assembly
		/// carried by the create context.
		/// </summary>
		protected override System.Collections.Generic.IEnumerable<Assembly> GetEntityAssemblies(NHibernateConfigurationCreateContext ctx) => Enumerable.Repeat(ctx.Assembly, 1);
		protected override System.Collections.Generic.IEnumerable<System.Type> AdditionalTypes() => AdditionalTypesFromCalvanexCore();
	}

	public class LocalNodeContextFactory : ILocalNodeContextFactory {
		public LocalNodeContext Create(string nodeName) {
			var configurationFactory = new LearningCenterConfigurationFactoryForLocalNodes();
			// The mapped assembly is the one that holds Entities.Profile.
			var createContext = new NHibernateConfigurationCreateContext(typeof(Entities.Profile).Assembly, false, ModuleDatabaseProvider.PostgreSql);
			// nodeName selects which connection string the provider yields.
			var connectionStringProvider = new PostgreSqlConnectionStringProviderFactory("Calvanex").CreateProvider(nodeName);
			var configuration = configurationFactory.CreateConfiguration(createContext, connectionStringProvider).BuildConfiguration();
			var sessionFactory = configuration.BuildSessionFactory();
			var sessionManager = new SessionManagerWithUnbindableSession(sessionFactory);
			var provider = new LocalSessionManagerProvider(sessionManager);

			// Both factories wrap the same provider, so work through either uses the
			// sessionManager returned alongside them.
			return new LocalNodeContext {
				UnitOfWorkFactory = new NHibernateUnitOfWorkFactory(provider),
				RepositoryFactory = new NHibernateRepositoryFactory(provider),
				SessionManager = sessionManager
			};
		}
	}
}
