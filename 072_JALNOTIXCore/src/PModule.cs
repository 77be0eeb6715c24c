/*
 * Base module object. Each instance keeps the context and kernel it was built with, a database
 * context and a resources context made by overridable factory methods, and a concurrent key/value
 * store. Static members load module assemblies with their referenced assemblies from disk and pick
 * the factory an assembly declares. Run starts the executing module: the factory creates the
 * module and its runner, self-handling attributes may end the run, and otherwise the runner gets
 * the module and the switches.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core
{
    public class PModule : MarshalByRefObject, IModule
    {
        private static object _sync = new object();
        /// <summary>
        /// A ConcurrentDictionary, so GetData, SetData and GetOrSetData can be called from several
        /// threads without a lock.
        /// </summary>
        private ConcurrentDictionary<string, object> _dataDictionary;

        #region server-side module loading

        // These four were served by the native launcher; module assemblies now load as plain
        // assemblies.
        private static Assembly _executingAssembly;

        internal static Assembly LoadEclAssembly(string name)
        {
            return File.Exists(name) ? Assembly.LoadFrom(name) : null;
        }

        internal static Assembly LoadEclAssemblyReflectionOnly(string name)
        {
            return File.Exists(name) ? Assembly.ReflectionOnlyLoadFrom(name) : null;
        }

        /// <summary>
        /// Each call replaces the stored assembly; GetExecutingAssembly returns null until the
        /// first call.
        /// </summary>
        internal static void SetExecutingAssembly(Assembly assembly)
        {
            _executingAssembly = assembly;
        }

        internal static Assembly GetExecutingAssembly()
        {
            return _executingAssembly;
        }

        public PModule(IModuleContext context, IModuleKernel kernel)
        {
            _dataDictionary = new ConcurrentDictionary<string, object>();

            Context = context;
            Kernel = kernel;

            // Context and Kernel are set first because the factory methods read them. A derived
            // override runs before the derived constructor body, so it cannot rely on fields that
            // constructor sets.
            Database = CreateDatabaseContext();
            Resources = CreateResourcesContext();
        }

        protected virtual IModuleDatabaseContext CreateDatabaseContext()
        {
            return new PModuleDatabaseContext(Context, Kernel.Resolver);
        }

        protected virtual IModuleResourcesContext CreateResourcesContext()
        {
            return new PModuleResourcesContext(this);
        }

        internal static Assembly LoadEclAssembly(string name, bool loadReferences)
        {
            var result = LoadEclAssembly(name);

            if (loadReferences && (result != null))
            {
                var refs =
                    result.GetCustomAttributes(typeof (EncryptedAssemblyReferenceAttribute), true)
                        .Cast<EncryptedAssemblyReferenceAttribute>()
                        .Select(a => a.FullName.Replace(" ", "").Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries))
                        .Select(
                            p =>
                                Path.Combine(PlatformPaths.Default.EAC, p[0], string.Format("{0}__{1}", p[1].Substring(8), p[3].Substring(15)),
                                    p[0] + ".dll")).Where(r => File.Exists(r));

                foreach (var p in refs)
                {
                    LoadEclAssembly(p);
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the first ModuleFactoryAttribute declared directly on the assembly; if there is
        /// none, or its Factory is null, a plain ModuleFactory is used.
        /// </summary>
        public static ModuleFactory GetFactoryFor(Assembly assembly)
        {
            var attr =
                assembly.GetCustomAttributes(typeof(ModuleFactoryAttribute), false)
                    .Cast<ModuleFactoryAttribute>()
                    .FirstOrDefault();

            ModuleFactory factory = null;
            if (attr != null)
            {
                factory = attr.Factory;
            }

            return factory ?? new ModuleFactory();
        }

        internal static void Run(Assembly assembly, IDictionary<string, string> args)
        {
            if (PContext.ExecutingModule != null)
            {
                throw new InvalidOperationException("Executing module is already set.");
            }

            // A missing provider switch, or one Enum.TryParse cannot read, falls back to
            // PostgreSql.
            string providerName;
            ModuleDatabaseProvider provider = ModuleDatabaseProvider.PostgreSql;
            if (args.TryGetValue("provider", out providerName))
            {
                if (!Enum.TryParse(providerName, out provider))
                {
                    provider = ModuleDatabaseProvider.PostgreSql;
                }
            }

            var flags = ModuleLoadFlags.ExecutingModule;

            // Debug mode comes from any DebugModeAttribute whose Value is true; the /debug switch
            // is read only when none is, and counts only if it parses as true.
            var loadInDebugMode =
                assembly.GetCustomAttributes(typeof (DebugModeAttribute), false).Any(a => ((DebugModeAttribute) a).Value);
            string args_debug;
            if (!loadInDebugMode && args.TryGetValue("debug", out args_debug))
            {
                loadInDebugMode = bool.TryParse(args_debug, out loadInDebugMode) && loadInDebugMode;
            }

            if (loadInDebugMode)
            {
                flags |= ModuleLoadFlags.LoadInDebugMode;
            }

            var moduleFactory = GetFactoryFor(assembly);
            NodeData nodeData = ModuleFactory.GetNodeDataOrDefault(args);
            var module = moduleFactory.CreateModule(nodeData, assembly, flags, provider);
            var moduleRunner = moduleFactory.CreateRunner(assembly);
            // Without a runner the module is created but nothing runs. All stops at the first
            // ISelfHandleAttribute that returns false, so later handlers are not called and the
            // run ends before the life-cycle notice.
            if (moduleRunner != null)
            {
                var selfHandleAtttributes = assembly.GetCustomAttributes(true).OfType<ISelfHandleAttribute>();
                if (!selfHandleAtttributes.All(a => a.Handle(module)))
                {
                    return;
                }

                // Set flag.
                LifeCycleMonitor.NotifyModuleRun();

                moduleRunner.Run(module, args);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Both overloads return null when the module assembly cannot be loaded; the other one
        /// creates the module without node data.
        /// </summary>
        public static IModule Load(string name, NodeData node, ModuleLoadFlags flags, ModuleDatabaseProvider databaseProvider)
        {
            var assembly = ModuleFactory.LoadModuleAssembly(name);
            if (assembly == null)
            {
                return null;
            }

            return GetFactoryFor(assembly).CreateModule(node, assembly, flags, databaseProvider);
        }

        public static IModule Load(string name, ModuleLoadFlags flags, ModuleDatabaseProvider databaseProvider)
        {
            var assembly = ModuleFactory.LoadModuleAssembly(name);
            if (assembly == null)
            {
                return null;
            }
            return GetFactoryFor(assembly).CreateModule(assembly, flags, databaseProvider);
        }

        public object GetData(string key)
        {
            object result;
            // A stored null and a missing key both return null.
            if (!_dataDictionary.TryGetValue(key, out result))
            {
                return null;
            }
            return result;
        }

        public void SetData(string key, object value)
        {
            _dataDictionary.AddOrUpdate(key, value, (k, o) => value);
        }

        /// <summary>
        /// Under contention the factory may run more than once, but only one result is stored and
        /// returned to every caller.
        /// </summary>
        public object GetOrSetData(string key, Func<object> valueFactory)
        {
            return _dataDictionary.GetOrAdd(key, k => valueFactory());
        }

        #endregion

        #region public properties

        public IModuleDatabaseContext Database { get; private set; }

        public IModuleResourcesContext Resources { get; private set; }
        public IModuleContext Context { get; private set; }
        public IModuleKernel Kernel { get; private set; }

        #endregion


    }
}
