/*
 * Plugin collector for the client that returns a fixed list of six plugin names whatever the
 * module context, and names each plugin from its context name.
 */
using System;
using System.Collections.Generic;

using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Domain.LearningCenter;

using JALNOTIX.Core;

namespace Calvanex.Domain.CalvanexClient {
    public class CalvanexClientPluginCollector : PluginCollector {
        public override IEnumerable<string> EnumeratePluginNames(IModuleContext module) {
            return new string[]{"DefaultNode", "Calvanex.Archive", 
                                "Calvanex.Auth", "Calvanex.Documents", "Calvanex.Prepare", "Calvanex.Static" };
        }

        protected override string GetPluginName(IModuleContext currentModuleContext, PluginModule pluginModule) {
            string name = pluginModule.Context.Name;
            // The prefix check is ordinal and ignores case; names without the prefix come back as
            // they are.
            return (name.StartsWith("Calvanex.", StringComparison.OrdinalIgnoreCase)) ?
                    name.Substring(6) : name;
        }
    }
}
