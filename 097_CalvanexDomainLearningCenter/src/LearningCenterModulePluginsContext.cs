/*
 * Plugins context for learning center modules whose one change from the Calvanex base is to
 * collect plugins with LearningCenterPluginCollector.
 */
using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Core.Cluster.Local;
using Calvanex.Core.Extensibility;

using JALNOTIX.Core;

namespace Calvanex.Domain.LearningCenter {
    public class LearningCenterModulePluginsContext : CalvanexModulePluginsContext {
        public LearningCenterModulePluginsContext(IModule module)
            : base(module) {
        }

        protected override PluginCollector CreatePluginCollector() {
            return new LearningCenterPluginCollector();
        }
    }
}
