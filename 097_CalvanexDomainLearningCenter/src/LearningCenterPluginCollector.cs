/*
 * Plugin collector for learning center modules that takes the base plugin names and, on any node
 * other than the default one, drops Calvanex.LocalClusterManagement.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Domain.LearningCenter;

using JALNOTIX.Core;

namespace Calvanex.Domain.LearningCenter {
    public class LearningCenterPluginCollector : CalvanexPluginCollector {
        public override IEnumerable<string> EnumeratePluginNames(IModuleContext moduleContext) {
            IEnumerable<string> enumeratePluginNames = base.EnumeratePluginNames(moduleContext);
            // String Equals with no comparison argument is ordinal and case-sensitive, unlike the
            // case-insensitive node name check in the node activation context.
            if (!moduleContext.NodeName.Equals(Platform.DefaultNodeName)) {
                enumeratePluginNames = enumeratePluginNames
                    .Except(new[] {"Calvanex.LocalClusterManagement"});
            }
            return enumeratePluginNames;
        }
    }
}
