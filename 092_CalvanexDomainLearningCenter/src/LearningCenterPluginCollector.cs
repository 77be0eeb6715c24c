/*
 * Removes Calvanex.LocalClusterManagement from the base plugin list on every node except the
 * platform's default node. The node names are compared case-sensitively.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Core;
using JALNOTIX.Core;
using static JALNOTIX.Core.Platform;

namespace Calvanex.Domain.LearningCenter
{
	public class LearningCenterPluginCollector : CalvanexPluginCollector
	{
		public override IEnumerable<string> EnumeratePluginNames(IModuleContext moduleContext)
		{
            IEnumerable<string> pluginNames = base.EnumeratePluginNames(moduleContext);
            
			if (!moduleContext.NodeData.Name.Equals(DefaultNode.Name))
				pluginNames = pluginNames.Except(new[] { "Calvanex.LocalClusterManagement" });

			return pluginNames;
		}
	}
}
