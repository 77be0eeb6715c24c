using Calvanex.Core;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Reporting;
using JALNOTIX.Core;
using JALNOTIX.Core.Web.Hosting.PHttp;

// The platform's start (PModule.Run) finds the module's factory through this attribute.
[assembly: ModuleFactory(typeof(Calvanex.Domain.LearningCenter.LearningCenterModuleFactory))]
// Its runner (ModuleFactory.CreateRunner resolves the binding "Runner"): the web program's, not the
// client variant's that the assembly exports too.
[assembly: Bind("Runner", Context = typeof(ModuleFactory), TargetType = typeof(Calvanex.Core.CalvanexRunner))]

namespace Calvanex.Domain.LearningCenter
{
	public class LearningCenterModuleFactory : CalvanexModuleFactory
	{
		/// <summary>
		/// Every module gets a PHttpServerFactory as its HTTP server factory.
		/// </summary>
		protected override IModule CreateModule(IModuleContext context, IModuleKernel kernel)
		{
			var module = new LearningCenterModule(context, kernel)
			{
				HttpServerFactory = new PHttpServerFactory()
			};
			// The report engine of the node that the program's /api/ services and report pages resolve.
			kernel.Binder.Bind<IReportEngine>(() => new ReportEngine(context.NodeData, module.Database.UnitOfWorkFactory,
				new OrmLiteWholeCatalogueProvider(DbConnectionFactoryFactoryResolver.ResolveBy(context.DatabaseProvider).Create(),
					new DefaultCatalogueTreeBuilder(), CatalogueLockingPolicy.NoLocking, context.NodeData.Id)), JALNOTIX.Core.Initialization.Behavior.Singleton);

			return module;
		}
	}
}
