/*
 * The default kernel factory: each assembly gets a new kernel whose single Initilalizer, built
 * from the manifest provider and a seeker, acts as resolver and binder. The kernel is not
 * registered by name.
 */
using System.Reflection;
using JALNOTIX.Core.Initialization;
using JALNOTIX.Core;

namespace JALNOTIX.Core
{
    public class PModuleKernelFactory : IModuleKernelFactory
    {
        public IModuleKernel CreateKernel(Assembly assembly)
        {
            var seeker = new StandaloneAssemblySeeker(assembly);
            var manifestProvider = new AssemblyManifestProvider(assembly);

            var init = new Initilalizer(manifestProvider, seeker);
            return new PModuleKernel(manifestProvider, init, init);
        }
    }
}
