/*
 * Bundles a module's manifest provider, resolver and binding builder. Manually created kernels are
 * kept in KeyValueStore under a key made of a fixed prefix and the kernel name, from which
 * GetKernel reads them back.
 */
using System;
using System.Reflection;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core
{
    public class PModuleKernel : IModuleKernel
    {
        public PModuleKernel(IManifestProvider provider, IInitializer resolver, IBindingBuilder binder)
        {
            this.ManifestProvider = provider;
            this.Resolver = resolver;
            this.Binder = binder;
        }

        public static IModuleKernel GetKernel(string name)
        {
            // Returns whatever is stored under "JALNOTIX.Core::Kernel::<name>", so a name with no
            // kernel yields what KeyValueStore.Get returns for that key.
            return (IModuleKernel)KeyValueStore.Get("JALNOTIX.Core::Kernel::" + name);
        }

        public static IModuleKernel CreateManualKernel(string name = null, Assembly manifestAssembly = null)
        {
            // Without an explicit assembly, the assembly that called this method supplies both the
            // manifest and the default name.
            var assembly = manifestAssembly ?? Assembly.GetCallingAssembly();
            name = name ?? assembly.GetName().Name;
            var kernelName = "JALNOTIX.Core::Kernel::" + name;
            var kernel = GetKernel(name);

            // Names are unique: a second kernel under the same name throws.
            if (kernel != null)
                throw new InvalidOperationException(string.Format("Kernel '{0}' already exists", name));

            var resolvable = new Initilalizer(new StandaloneAssemblySeeker(assembly));
            // The same Initilalizer object is passed as both resolver and binder.
            kernel = new PModuleKernel(new AssemblyManifestProvider(assembly), resolvable, resolvable);

            KeyValueStore.SetInternal(kernelName, kernel);

            return kernel;
        }

        public IManifestProvider ManifestProvider { get; private set; }

        public IInitializer Resolver { get; private set; }

        public IBindingBuilder Binder { get; private set; }
    }
}
