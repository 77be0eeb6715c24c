/*
 * Creates a kernel whose manifest provider is also given to an Initilalizer that serves as both
 * resolver and binder; unlike CreateManualKernel, nothing is stored in KeyValueStore.
 */
using System.Reflection;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core
{
    public class PModuleKernelFactory : IModuleKernelFactory
    {
        public IModuleKernel CreateKernel(Assembly assembly)
        {
            var seeker = new StandaloneAssemblySeeker(assembly);
            var manifestProvider = new AssemblyManifestProvider(assembly);
            var resolvable = new Initilalizer(manifestProvider, seeker);

            return new PModuleKernel(manifestProvider, resolvable, resolvable);
        }
    }
}
