/*
 * Builds a module context from node data, the module assembly, load flags and the database
 * provider.
 */
using System.Reflection;

namespace JALNOTIX.Core
{
    public interface IModuleContextFactory
    {
        IModuleContext CreateContext( NodeData data, Assembly moduleAssembly, ModuleLoadFlags flags, ModuleDatabaseProvider databaseProvider);
    }
}
