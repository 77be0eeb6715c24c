/*
 * Supplies the learning-center module's NHibernate configuration factory and its schema
 * initializer. GetSchemaInitializer builds a fresh set of OrmLite repositories, initializers and a
 * catalogue manager over one connection factory per call, and hands them all to
 * LearningCenterSchemaInitializer. It reuses LearningCenterModule.CreateMassExcerptImporter for
 * excerpt import. The module, plugins and materials contexts given to the constructor are the only
 * state kept.
 */
using Calvanex.Core;
using Calvanex.Core.Data;
using Calvanex.Courses.Generation.Generators.Catalogue;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Nodes;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Catalogue.OrmLite.Security;
using Calvanex.Domain.Catalogue.Security;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter
{
	public class LearningCenterModuleDatabaseContext : CalvanexModuleDatabaseContext
	{
		private readonly IModuleContext _moduleContext;
		private readonly IModulePluginsContext _pluginsContext;
		/// <summary>
		/// Kept because the base constructor receives only the module and plugins contexts. The
		/// materials context supplies the course, normative and training repositories used below.
		/// </summary>
		private readonly IModuleMaterialsContext _materialsContext;

		public LearningCenterModuleDatabaseContext(IModuleContext moduleContext, IModulePluginsContext pluginsContext, IModuleMaterialsContext materialsContext)
			: base(moduleContext, pluginsContext)
		{
			_moduleContext = moduleContext;
			_pluginsContext = pluginsContext;
			_materialsContext = materialsContext;
		}

		protected override NHibernateConfigurationFactory CreateConfigurationFactory()
		{
			return new LearningCenterConfigurationFactory();
		}

		public override JALNOTIX.Core.Data.ISchemaInitializer GetSchemaInitializer()
		{
			var factoryFactory = DbConnectionFactoryFactoryResolver.ResolveBy(_moduleContext.DatabaseProvider);
			var vistaDbConnectionFactory = factoryFactory.Create();
			var predefinedBranchesProvider = new InitialPredefinedCatalogueBranchesProvider();
			// An initial provider is used here, while the updater uses an adapter over the
			// module's activation provider. This one instance goes to both the excerpt importer
			// and the catalogue manager.
			var activationNumberProvider = new InitialActivationNumberProvider();
			var updateEventLogger = new OrmLiteUpdateEventLogger(vistaDbConnectionFactory);
			var catalogueSchemaInitializer = new OrmLiteCatalogueSchemaInitializer();
			var nodesRepository = new OrmLiteNodeRepository(vistaDbConnectionFactory);
			var rolesProvider = new IntegratedRolesProvider();
			var accessLevelRepository = new OrmLiteAccessLevelRepository(vistaDbConnectionFactory);
			// The user repository and the users schema initializer share one roles provider and
			// one access level repository, and that access level repository is also passed to the
			// schema initializer directly.
			var userRepository = new OrmLiteUserRepository(_moduleContext.NodeData, vistaDbConnectionFactory, nodesRepository, rolesProvider, accessLevelRepository);
			var eventRepository = new OrmLiteSystemEventRepository(vistaDbConnectionFactory);

			var usersSchemaInitializer = new OrmLiteUsersSchemaInitializer(new DefaultUserFactory(), rolesProvider, accessLevelRepository);
			var catalogueSerializer = new ProtoBufCatalogueSerializer();
			var nodesInitializer = new OrmLiteNodeInitializer(vistaDbConnectionFactory);
			var massExcerptImporter = LearningCenterModule.CreateMassExcerptImporter(_moduleContext, _materialsContext, vistaDbConnectionFactory, predefinedBranchesProvider,
				activationNumberProvider, updateEventLogger);

			// As in the updater, the manager receives the connection factory factory rather than
			// the connection factory created from it.
			var catalogueManager = new OrmLiteLearningCenterCatalogueManager(
				/*DistributionInfo*/ _moduleContext.NodeData,
				/*DbConnectionFactory*/ factoryFactory,
				/*IRepository<Course>*/ _materialsContext.CourseRepository,
				/*INormativeRepository*/ _materialsContext.NormativeRepository,
				/*ITrainingRepository*/ _materialsContext.TrainingRepository,
				/*PredefinedCatalogueBranchesProvider*/ predefinedBranchesProvider,
				/*IActivationNumberProvider*/ activationNumberProvider,
				/*IUpdateEventLogger*/ updateEventLogger,
				eventRepository);

			var eventsInitializer = new OrmLiteEventStoreSchemaInitializer();
			// The event store gets its own PostgreSQL connection factory factory, built without
			// reference to the module's configured database provider.
			var postgreSqlFactoryFactory = new PostgreSqlEventStoreConnectionFactoryFactory();
            
			return new LearningCenterSchemaInitializer(_moduleContext, factoryFactory, userRepository, catalogueSchemaInitializer,
				catalogueManager, usersSchemaInitializer, catalogueSerializer, nodesInitializer, _pluginsContext, massExcerptImporter, eventsInitializer, postgreSqlFactoryFactory, accessLevelRepository);
		}
	}
}
