/*
 * A module kernel bundles a manifest provider with an Initilalizer that serves as both resolver
 * and binder. Manually created kernels are stored in KeyValueStore under
 * JALNOTIX.Core::Kernel::<name>, so GetKernel can find them later by name. Each name may be used
 * only once.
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
            ManifestProvider = provider;
            Resolver = resolver;
            Binder = binder;
        }

        public static IModuleKernel GetKernel(string name)
        {
            return (IModuleKernel)KeyValueStore.Get(string.Format("JALNOTIX.Core::Kernel::{0}", name));
        }

        public static IModuleKernel CreateManualKernel(string name = null, System.Reflection.Assembly manifestAssembly = null)
        {
            // The assembly defaults to the one that called this method, and the name defaults to
            // that assembly's simple name.
            var assembly = manifestAssembly ?? Assembly.GetCallingAssembly();
            name = name ?? assembly.GetName().Name;

            var storeKey = string.Format("JALNOTIX.Core::Kernel::{0}", name);

            var provider = GetKernel(name);

            if (provider != null)
            {
                // If a kernel with this name already exists, it is refused rather than replaced.
                throw new InvalidOperationException(string.Format("Kernel '{0}' already exists", name));
            }

            var seeker = new StandaloneAssemblySeeker(assembly);
            var manifestProvider = new AssemblyManifestProvider(assembly);

            // Unlike in PModuleKernelFactory, the initializer gets only the seeker, not the
            // manifest provider.
            var init = new Initilalizer(seeker);
            provider = new PModuleKernel(manifestProvider, init, init);

            KeyValueStore.SetInternal(storeKey, provider);

            return provider;
        }

        public IManifestProvider ManifestProvider { get; private set; }

        public IInitializer Resolver { get; private set; }

        public IBindingBuilder Binder { get; private set; }
    }
}
