using Calvanex.Core;
using JALNOTIX.Core;
using JALNOTIX.Core.Web.Hosting.PHttp;

// The platform's start (PModule.Run) finds the module's factory through this attribute.
[assembly: ModuleFactory(typeof(Calvanex.Domain.LearningCenter.LearningCenterModuleFactory))]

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

			return module;
		}
	}
}
