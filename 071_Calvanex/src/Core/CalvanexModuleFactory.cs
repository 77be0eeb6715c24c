using JALNOTIX.Core;

namespace Calvanex.Core
{
    /// <summary>
    /// Base of the Calvanex module factories (learning center, briefing), which the platform's start
    /// finds through [assembly: ModuleFactory(...)]; each creates its own module in CreateModule.
    /// The runner is the module assembly's exported IModuleRunner (ModuleFactory.CreateRunner).
    /// </summary>
    public abstract class CalvanexModuleFactory : ModuleFactory
    {
    }
}
