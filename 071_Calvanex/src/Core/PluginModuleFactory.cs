using JALNOTIX.Core;

namespace Calvanex.Core
{
    /// <summary>
    /// The factory of every plugin of a Calvanex module (modules/Calvanex.&lt;Name&gt;/Calvanex.&lt;Name&gt;.dll),
    /// named by the plugin assembly's [assembly: ModuleFactory]: PModule.Load, called by the module's
    /// PluginCollector, asks it for the plugin, which is a PluginModule.
    /// </summary>
    public class PluginModuleFactory : ModuleFactory
    {
        protected override IModule CreateModule(IModuleContext context, IModuleKernel kernel)
        {
            return new PluginModule(context, kernel);
        }
    }
}
