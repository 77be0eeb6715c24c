/*
 * Read-only facts about a module: its name, location, node data and name, distribution info,
 * config file, assembly, activation checker, load flags and database provider.
 */
using System.Reflection;
using JALNOTIX.Core.Security;

namespace JALNOTIX.Core
{
    public interface IModuleContext
    {
        string Name { get; }
        string Location { get; }
        NodeData NodeData { get; }
        string NodeName { get; }
        DistributionInfo DistributionInfo { get; }
        string ConfigFile { get; }
        Assembly Assembly { get; }
        IExclusiveActivationChecker ExclusiveActivationChecker { get; }
        IDistributionInfoProvider DistributionInfoProvider { get; }
        ModuleLoadFlags Flags { get; }
        ModuleDatabaseProvider DatabaseProvider { get; }
    }
}
