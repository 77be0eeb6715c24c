/*
 * Gives the module's plugins context a LearningCenterPluginCollector, which drops cluster
 * management on non-default nodes.
 */
using Calvanex.Core;
using JALNOTIX.Core;

namespace Calvanex.Domain.LearningCenter
{
	public class LearningCenterModulePluginsContext : CalvanexModulePluginsContext
	{
		public LearningCenterModulePluginsContext(IModule module) : base(module)
		{
		}

		protected override PluginCollector CreatePluginCollector()
		{
			return new LearningCenterPluginCollector();
		}
	}
}
