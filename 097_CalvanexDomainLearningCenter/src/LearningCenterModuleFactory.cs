/*
 * Creates the learning center module and gives it a PHttp server factory before returning it.
 */
using JALNOTIX.Core;
using JALNOTIX.Core.Web;
using JALNOTIX.Core.Web.Hosting;
using JALNOTIX.Core.Web.Hosting.PHttp;
using Calvanex.Core;

namespace Calvanex.Domain.LearningCenter
{
	public class LearningCenterModuleFactory : CalvanexModuleFactory
	{
		protected override JALNOTIX.Core.IModule CreateModule(IModuleContext context, IModuleKernel kernel)
		{
			LearningCenterModule module = new LearningCenterModule(context, kernel);
			module.HttpServerFactory = new PHttpServerFactory();
			return module;
		}
	}
}
