/*
 * Builds the learning-center module: it supplies the local cluster, plugins, database and
 * activation contexts through the base class's factory hooks, and assembles the updater from
 * OrmLite repositories and catalogue services. GetUpdater and
 * LearningCenterModuleDatabaseContext.GetSchemaInitializer both get their excerpt importer from
 * the static CreateMassExcerptImporter, each passing its own connection factory and activation
 * number provider. Activation depends on the local cluster, because CreateActivationContext reads
 * the startup registry through LocalCluster. GetUpdater builds its objects afresh on each call,
 * sharing one connection factory among the OrmLite parts it creates.
 */
using Calvanex.Core;
using Calvanex.Core.Activation;
using Calvanex.Core.Activation.HardwareBinding;
using Calvanex.Core.Cluster.Local;
using Calvanex.Core.Security;
using Calvanex.Courses.Generation.Generators.Catalogue;
using Calvanex.Courses.Generation.Generators.Course;
using Calvanex.Courses.Generation.Packages.Trainings.Readers;
using Calvanex.Courses.Security;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Content;
using Calvanex.Domain.Catalogue.OrmLite.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Properties;
using Calvanex.Domain.LearningCenter.Cluster;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter
{
	public class LearningCenterModule : CalvanexMaterialsModule, ILocalClusterContextContainer
	{
		private IModuleLocalClusterContext _localCluster;

		public LearningCenterModule(IModuleContext context, IModuleKernel kernel)
			: base(context, kernel)
		{
		}

		/// <summary>
		/// Creates the context on the first read and returns the cached instance after that. If
		/// CreateLocalClusterContext throws, the field stays null and the next read tries again.
		/// </summary>
		public IModuleLocalClusterContext LocalCluster
		{
			get
			{
				if (_localCluster == null)
				{
					_localCluster = CreateLocalClusterContext();
				}

				return _localCluster;
			}
		}

		/// <summary>
		/// Virtual so a derived module can supply another context. The default wraps the provider's
		/// connection factory factory in PerHttpRequestConnectionFactoryFactory and gives the
		/// context the factory that this creates.
		/// </summary>
		protected virtual IModuleLocalClusterContext CreateLocalClusterContext()
		{
			var dbFactoryFactory = new PerHttpRequestConnectionFactoryFactory(DbConnectionFactoryFactoryResolver.ResolveBy(Context.DatabaseProvider));
			return new LearningCenterLocalClusterContext(Context, dbFactoryFactory.Create());
		}

		protected override IModulePluginsContext CreatePluginsContext()
		{
			return new LearningCenterModulePluginsContext(this);
		}

		protected override JALNOTIX.Core.Data.IModuleDatabaseContext CreateDatabaseContext()
		{
			// Passes the module's Plugins and Materials, so the schema initializer and the updater
			// work over the same materials repositories.
			return new LearningCenterModuleDatabaseContext(Context, Plugins, Materials);
		}
				
		/// <summary>
		/// Internal and static so the database context can build the same importer without a module
		/// instance. Every part shares the connection factory passed in, one node repository and
		/// one CryptoService, which serves both the course service and the excerpt serializer. The
		/// activation number provider reaches only the accessor factory, and the logger reaches
		/// only the runtime importer.
		/// </summary>
		internal static IMassExcerptImporter CreateMassExcerptImporter(IModuleContext context, IModuleMaterialsContext materialsContext,
			ServiceStack.OrmLite.IDbConnectionFactory vistaDbConnectionFactory, IPredefinedCatalogueBranchesProvider predefinedBranchesProvider,
			Calvanex.Domain.Catalogue.IActivationNumberProvider activationNumberProvider, IUpdateEventLogger logger)
		{
			var nodesRepository = new OrmLiteNodeRepository(vistaDbConnectionFactory);
			var trainingReader = new TrainingReader();
			var cryptoService = new CryptoService(context.DistributionInfoProvider);
			var ecpCourseService = new EcpCourseService(cryptoService, materialsContext.CourseRepository);
			
			var nodeIsolatedAccessorFactory = new OrmLiteNormativesNodeIsolatedAccessorFactory(
				/*DbConnectionFactory*/ vistaDbConnectionFactory,
				/*PredefinedCatalogueBranchesProvider*/ predefinedBranchesProvider,
				/*INodesRepository*/ nodesRepository,
				/*INormativeRepository*/ materialsContext.NormativeRepository,
				/*ICourseRepository*/ materialsContext.CourseRepository,
				/*ICourseService*/ ecpCourseService,
				/*IActivationNumberProvider*/ activationNumberProvider);

			var runtimeExcerptImporter = new OrmLiteNormativeExcerptImporter(/*DistributionInfo*/ context.NodeData,
				/*INormativesNodeIsolatedAccessorFactory*/ nodeIsolatedAccessorFactory,
				/*IUpdateEventLogger*/ logger);

			// Built over the materials context's normative repository and used only by the
			// serializer. The accessor factory above takes the materials repository directly.
			var normativeRepository = new OrmLiteNormativeRepository(/*DistributionInfo*/ context.NodeData, vistaDbConnectionFactory, materialsContext.NormativeRepository);
			var runtimeNormativeExcerptSerializer = new OrmLiteNormativeExcerptSerializer(/*CryptoService*/ cryptoService, /*NormativeRepository*/ normativeRepository);
			
			return new DefaultMassExcerptImporter(/*NodeRepository*/ nodesRepository, /*NormativeExcerptImporter*/ runtimeExcerptImporter, runtimeNormativeExcerptSerializer);
		}

		public override IModuleUpdater GetUpdater(string materialsSourse = null)
		{
			IModuleMaterialsContext materialsContext = Materials;
			// A null or empty string keeps the module's own materials, and any other string
			// selects a custom material source. The same string is also handed to the updater as
			// its last argument.
			if (!string.IsNullOrEmpty(materialsSourse))
			{
				materialsContext = GetCustomMaterialSourceContext(materialsSourse);
			}

            // Every OrmLite part below shares this connection factory. The catalogue manager is
            // the exception: it receives the factory factory itself.
            var ormLiteConnectionFactoryFactory = DbConnectionFactoryFactoryResolver.ResolveBy(Context.DatabaseProvider);
			var vistaDbConnectionFactory = ormLiteConnectionFactoryFactory.Create();
			var predefinedBranchesProvider = new InitialPredefinedCatalogueBranchesProvider();
			var activationNumberProvider = new LearningCenterActivationNumberProviderAdapter(Activation.ActivationNumberProvider);
			var updateEventLogger = new OrmLiteUpdateEventLogger(vistaDbConnectionFactory);
			var comercialMaterialsProvider = new ComercialMaterialsProvider(vistaDbConnectionFactory);
			var emptySlotsBySubscriptionService = new EmptySlotsBySubscriptionService(activationNumberProvider, comercialMaterialsProvider);
			var nodesRepository = new OrmLiteNodeRepository(vistaDbConnectionFactory);
			var vistaCourseRepository = new OrmLiteCourseRepository(
				/*DistributionInfo*/ Context.NodeData,
				/*DbConnectionFactory*/ vistaDbConnectionFactory,
				/*ICourseRepository*/ materialsContext.CourseRepository,
				/*IRepository<Node>*/ nodesRepository);
			
			var eventRepository = new OrmLiteSystemEventRepository(vistaDbConnectionFactory);
			var additionalEventsRepository = Database.RepositoryFactory.CreateFor<AdditionalEvent, int>();
			// The cast throws InvalidCastException if Database is not an ISessionManagerProvider.
			// The session manager it yields backs the native connection and is also set on the
			// updater.
			var sessionManager = ((ISessionManagerProvider)Database).GetSessionManager();
			var nativeConnection = new NativeDbConnectionBasedOnExternalSessionManager(sessionManager);

			var actualizeEventsService = new DisconnectedActualizeEventsService(
				vistaDbConnectionFactory,
				new CourseThemesProvider(materialsContext.CourseRepository, materialsContext.TrainingRepository,
					new OrmLiteTopicProviderFactory(materialsContext.CourseRepository),
					new OrmLiteTopicContentsProvider(vistaCourseRepository, materialsContext.CourseRepository)),

				new TrainingThemesProvider(materialsContext.TrainingRepository), vistaCourseRepository, nodesRepository,
				materialsContext.CourseRepository);

			var catalogueManager = new OrmLiteLearningCenterCatalogueManager(
				/*DistributionInfo*/ Context.NodeData,
				/*DbConnectionFactory*/ ormLiteConnectionFactoryFactory,
				/*IRepository<Course>*/ materialsContext.CourseRepository,
				/*INormativeRepository*/ materialsContext.NormativeRepository,
				/*ITrainingRepository*/ materialsContext.TrainingRepository,
				/*PredefinedCatalogueBranchesProvider*/ predefinedBranchesProvider,
				/*IActivationNumberProvider*/ activationNumberProvider,
				/*IUpdateEventLogger*/ updateEventLogger,
				eventRepository);

			var catalogueSerializer = new ProtoBufCatalogueSerializer();
			var massExcerptImporter = CreateMassExcerptImporter(Context, materialsContext, vistaDbConnectionFactory, predefinedBranchesProvider,
				activationNumberProvider, updateEventLogger);

			// UnitOfWorkFactory and SessionManager are set by the object initializer after the
			// constructor has run, so the constructor cannot rely on them.
			return new LearningCenterModuleUpdater(
				/*ICatalogueManager*/
				catalogueManager,
				/*ICatalogueSerializer*/
				catalogueSerializer,
				/*IMassExcerptImporter*/
				massExcerptImporter,
				/*additionalEventsRepository*/
				additionalEventsRepository,
				actualizeEventsService,
				Database.RepositoryFactory,
				Context,
				emptySlotsBySubscriptionService,
				nativeConnection,
				materialsSourse) { UnitOfWorkFactory = Database.UnitOfWorkFactory, SessionManager = sessionManager };
		}

		/// <summary>
		/// The node's name serves as the activation key string. The activation number provider is
		/// always built from the default node's key info, whatever this node is.
		/// </summary>
		protected override IModuleActivationContext CreateActivationContext()
		{
            var activationKeyString = Context.NodeData.Name;

			// Reading LocalCluster creates the local cluster context if it does not exist yet, so
			// this step also resolves a database connection factory.
			var registry = LocalCluster.GetStartupRegistry();

			var activationKeyProvider = new StartupRegistryActivationKeyProvider(registry);

			var activationKeyInfoProviderFactory = new CalvanexActivationKeyInfoProviderFactory(
				new CalvanexHardwareIdProvider(), Context.DistributionInfoProvider, Context.ExclusiveActivationChecker, activationKeyProvider);

			var calvanexActivationInfoProvider = activationKeyInfoProviderFactory.Create(NodesSettings.Default.DefaultNodeName);
			var activationNumberProvider = new CalvanexActivationNumberProvider(
				Context.ExclusiveActivationChecker, calvanexActivationInfoProvider, activationKeyProvider);

			// On the default node, the activation info and the user quota both come from the
			// default node's key, and the quota provider also reads the startup registry.
			if (Node.IsDefaultNodeName(activationKeyString))
			{
				var usersProvider = new DefaultNodeUsersQuotaProvider(
					activationKeyProvider, activationKeyInfoProviderFactory, Context.ExclusiveActivationChecker, registry);

				return new CalvanexActivationContext(this, calvanexActivationInfoProvider,
					activationKeyProvider, usersProvider, activationNumberProvider);
			}
            // Any other node gets its activation info and its user quota from the key for its own
            // name. The number provider built above still uses the default node's key.
            var calvanexLocalNodeActivationInfoProvider = activationKeyInfoProviderFactory.Create(activationKeyString);
			var localNodeUsersProvider = new DefaultUsersQuotaProvider(activationKeyString, activationKeyProvider, activationKeyInfoProviderFactory);

			return new CalvanexActivationContext(this, calvanexLocalNodeActivationInfoProvider, activationKeyProvider, localNodeUsersProvider,
				activationNumberProvider);
		}
	}
}
