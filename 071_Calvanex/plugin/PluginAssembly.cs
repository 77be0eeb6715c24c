using Calvanex.Core;
using JALNOTIX.Core;

// Compiled into every plugin assembly (Calvanex.Plugin.props): the platform asks this factory for
// the plugin module when the Calvanex module's PluginCollector loads modules/Calvanex.<Name>/.
[assembly: ModuleFactory(typeof(PluginModuleFactory))]
