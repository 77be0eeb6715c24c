/*
 * The default context factory: each call returns a new PModuleContext built from the given node
 * name, assembly, flags and database provider.
 */
using System.Reflection;

namespace JALNOTIX.Core
{
    public class PModuleContextFactory : IModuleContextFactory
    {
        public IModuleContext CreateContext(string nodeName, Assembly moduleAssembly, ModuleLoadFlags flags, ModuleDatabaseProvider databaseProvider)
        {
            return new PModuleContext(nodeName, moduleAssembly, flags, databaseProvider);
        }
    }
}
