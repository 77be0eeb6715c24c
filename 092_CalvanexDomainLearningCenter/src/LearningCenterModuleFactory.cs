using Calvanex.Core;
using JALNOTIX.Core;
using JALNOTIX.Core.Web.Hosting.PHttp;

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
