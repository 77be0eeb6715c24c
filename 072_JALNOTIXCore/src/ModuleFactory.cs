/*
 * Builds modules from their assemblies. A kernel and a context are created through pluggable
 * factories. The module object comes from an assembly-level binding named Module, with PModule as
 * the default. The result is registered in LocalContext.LoadedModules and passed to
 * InitializeModule. A module flagged as the executing module also becomes
 * PContext.ExecutingModule, and only one may be set per process. Runners are chosen the same way,
 * through a binding named Runner, and subclasses customise creation by overriding the protected
 * virtual steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JALNOTIX.Core.Initialization;
using System.IO;
using log4net;

namespace JALNOTIX.Core
{
    public class ModuleFactory
    {
        /// <summary>
        /// The lock object is static, so module creation is serialized across every factory
        /// instance, not only within one.
        /// </summary>
        private static object _sync;
        
        static ModuleFactory()
        {
            _sync = new object();
        }

        protected IModuleKernelFactory KernelFactory { get; set; }

        protected IModuleContextFactory ContextFactory { get; set; }

        public ModuleFactory(IModuleKernelFactory kernelFactory, IModuleContextFactory ctxFactory)
        {
            // Null factories fall back to the default kernel and context factories.
            KernelFactory = kernelFactory ?? new PModuleKernelFactory();
            ContextFactory = ctxFactory ?? new PModuleContextFactory();
        }

        public ModuleFactory()
            : this(null, null)
        {

        }

        protected virtual IModuleKernel CreateKernel(Assembly moduleAssembly)
        {
            return KernelFactory.CreateKernel(moduleAssembly);
        }

        protected virtual string GetNodeName()
        {
            string nodeName;

            // A missing or blank node parameter means the default node.
            if ((PContext.ExecutingModuleParams.TryGetValue("node", out nodeName) == false) || string.IsNullOrWhiteSpace(nodeName))
            {
                return Platform.DefaultNodeName;
            }

            return nodeName;
        }

        protected virtual IModuleContext CreateContext(NodeData node, Assembly moduleAssembly, ModuleLoadFlags flags, ModuleDatabaseProvider databaseProvider)
        {
            return ContextFactory.CreateContext(node, moduleAssembly, flags, databaseProvider);
        }

        /// <summary>
        /// The node named by /node:, or the default node when none (or the default's name) is given.
        /// </summary>
        public static NodeData GetNodeDataOrDefault(IDictionary<string, string> args)
        {
            string nodeName;
            if (args == null || !args.TryGetValue("node", out nodeName) || string.IsNullOrWhiteSpace(nodeName) || Platform.IsDefaultNodeName(nodeName))
            {
                return Platform.DefaultNode;
            }
            // Each call makes a new Guid, so two calls for the same name, such as node:east,
            // return NodeData with different ids.
            return new NodeData(Guid.NewGuid(), nodeName, nodeName);
        }

        protected virtual IModule CreateModule(IModuleContext context, IModuleKernel kernel)
        {
            // Context and kernel are the activation arguments for a bound module type; the lambda
            // builds the default PModule.
            return (IModule)AssemblyLevelBindingResolver.ResolveFor<ModuleFactory>(
                context.Assembly,
                "Module",
                () => { return new PModule(context, kernel); },
                new object[] { context, kernel });
        }

        public static Assembly LoadModuleAssembly(string moduleName)
        {
            // The expected layout is modules/<name>/<name>.dll under the default root; null is
            // returned when that file is absent.
            var filename = Path.Combine(Path.Combine(PlatformPaths.Default.Modules, moduleName), moduleName + ".dll");

            if (File.Exists(filename) == false)
            {
                return null;
            }

            return PModule.LoadEclAssembly(filename, true);
        }

        public IModule CreateModule(
            Assembly moduleAssembly,
            ModuleLoadFlags flags,
            ModuleDatabaseProvider databaseProvider = ModuleDatabaseProvider.PostgreSql)
        {
            // The node comes from the executing module's parameters, or is the default node when
            // none is named.
            return CreateModule(GetNodeDataOrDefault(PContext.ExecutingModuleParams), moduleAssembly, flags, databaseProvider);
        }

        public IModule CreateModule(
            NodeData node,
            Assembly moduleAssembly,
            ModuleLoadFlags flags,
            ModuleDatabaseProvider databaseProvider)
        {
            // Kernel and context are built outside the lock; only module creation, registration
            // and initialization are serialized.
            var kernel = CreateKernel(moduleAssembly);
            var context = CreateContext(node, moduleAssembly, flags, databaseProvider);

            lock (_sync)
            {
                var module = CreateModule(context, kernel);

                if (flags.HasFlag(ModuleLoadFlags.ExecutingModule))
                {
                    // Only one executing module is allowed per process; a second request throws
                    // before the executing assembly or the registry is touched.
                    if (PContext.ExecutingModule is object)
                    {
                        throw new InvalidOperationException("Already executing a module");
                    }

                    // The executing assembly is recorded before the module is published through
                    // PContext.
                    PModule.SetExecutingAssembly(moduleAssembly);
                    PContext.ExecutingModule = module;
                }

                // Entries are keyed by context name, so a module with the same name replaces the
                // earlier entry.
                LocalContext.LoadedModules[module.Context.Name] = module;

                // Runs under the lock, after registration, so overrides can already find the
                // module in LoadedModules.
                InitializeModule(module);

                return module;
            }
        }

        public IModule CreateModule(string moduleName, ModuleLoadFlags flags, ModuleDatabaseProvider databaseProvider)
        {
            var assembly = LoadModuleAssembly(moduleName);

            return CreateModule(assembly, flags, databaseProvider);
        }

        /// <summary>
        /// A hook for subclasses; the base does nothing.
        /// </summary>
        public virtual void InitializeModule(IModule module)
        {
        }

        public virtual IModuleRunner CreateRunner(Assembly moduleAssembly)
        {
            return (IModuleRunner)AssemblyLevelBindingResolver.ResolveFor<ModuleFactory>(
                moduleAssembly,
                "Runner",
                () =>
                {
                    // Without a binding, the first exported type that implements IModuleRunner is
                    // created through its parameterless constructor, or PModuleRunner when there
                    // is none.
                    return Activator.CreateInstance(moduleAssembly.GetExportedTypes().Where(
                        t => typeof(IModuleRunner).IsAssignableFrom(t)).FirstOrDefault() ?? typeof(PModuleRunner));
                },
                new object[] { });

        }
    }

    /// <summary>
    /// The default runner, which does nothing.
    /// </summary>
    public class PModuleRunner : IModuleRunner
    {
        public virtual void Run(IModule module, IDictionary<string, string> moduleParams)
        {
        }
    }
}
