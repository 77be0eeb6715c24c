using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Diagnostics;
using JALNOTIX.Core.Initialization;
using JALNOTIX.Core.Logging;

namespace JALNOTIX.Core
{
    /// <summary>
    /// Provides an implementation of any module that can be launched async or sync by a launcher.
    /// </summary>
    public class PModule : MarshalByRefObject, IModule
    {
        private static object _sync = new object(); // using it for synhronization time/event purposes

        /// <summary>
        /// Gets the Database interface for a module.
        /// </summary>
        public IModuleDatabaseContext Database { get; private set; }


        /// <summary>
        /// Gets the Resources interface for a module.
        /// </summary>
        public IModuleResourcesContext Resources { get; private set; }

        /// <summary>
        /// Gets the context for a module.
        /// </summary>
        public IModuleContext Context { get; private set; }

        /// <summary>
        /// Gets the kernel for a module.
        /// </summary>
        public IModuleKernel Kernel { get; private set; }

        private ConcurrentDictionary<string, object> _dataDictionary = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Loads the root(and any ential reference not CLR) encryption assembly by its shortname.
        /// </summary>
        /// <param name="name">The name.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        internal static extern Assembly LoadEclAssembly(string name);

        /// <summary>
        /// Loads the root(and any ential reference not CLR) encryption assembly by its shortname
        /// with only meta information (reflection only); suitable for initialization but not execution.
        /// </summary>
        /// <param name="name">The name.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        internal static extern Assembly LoadEclAssemblyReflectionOnly(string name);

        /// <summary>
        /// Sets the executing assembly.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        internal static extern void SetExecutingAssembly(Assembly assembly);

        /// <summary>
        /// Gets the executing assembly.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.InternalCall)]
        internal static extern Assembly GetExecutingAssembly();

        /// <summary>
        /// Initializes a new instance of the <see cref="PModule"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="kernel">The kernel.</param>
        public PModule(IModuleContext context, IModuleKernel kernel)
        {
            Context = context;
            Kernel = kernel;
            Database = CreateDatabaseContext();
            Resources = CreateResourcesContext();
        }

        /// <summary>
        /// Creates the database context.
        /// </summary>
        /// <returns></returns>
        protected virtual IModuleDatabaseContext CreateDatabaseContext()
        {
            return new PModuleDatabaseContext(Context, Kernel.Resolver);
        }

        /// <summary>
        /// Creates the resources context.
        /// </summary>
        /// <returns></returns>
        protected virtual IModuleResourcesContext CreateResourcesContext()
        {
            return new PModuleResourcesContext(this);
        }

        /// <summary>
        /// Loads the root(and any ential reference not CLR) encryption assembly by its shortname and loads its references if <paramref name="loadReferences"/> is true.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="loadReferences">if set to <c>true</c> [load references].</param>
        /// <returns></returns>
        internal static Assembly LoadEclAssembly(string name, bool loadReferences)
        {
            Assembly assembly = LoadEclAssembly(name);

            if(loadReferences && assembly != null)
            {
                foreach (var refer in (from a in assembly.GetCustomAttributes(typeof(EncryptedAssemblyReferenceAttribute), true).Cast<EncryptedAssemblyReferenceAttribute>() 
                                       // NOTE: all reference params has to be delimited by commas and to eliminate trailing space after every delimetr
                                       select a.FullName.Replace(" ", "").Split(new[]{','}, StringSplitOptions.RemoveEmptyEntries)
                                       into p
                                       select Path.Combine(PlatformPaths.Default.EAC, p[0], string.Format("{0}__{1}", p[1].Substring(8), p[3].Substring(15)), p[0] + ".dll")
                                       into r where File.Exists(r) select r))
                {
                    LoadEclAssembly(refer);
                }
            }
            return assembly;
        }

        /// <summary>
        /// Gets the factory for the supplied assembly if specified else gets a basic <see cref="ModuleFactory"/>.
        /// </summary>
        /// <param name="assembly">Type of the module to load.</param>
        /// <returns></returns>
        public static ModuleFactory GetFactoryFor(Assembly assembly)
        {
            // Get and create a module factory with the supplied assembly (if one exists).
            ModuleFactoryAttribute factoryAttribte = assembly.GetCustomAttributes(typeof(ModuleFactoryAttribute), false).Cast<ModuleFactoryAttribute>().FirstOrDefault();
            ModuleFactory moduleFactory = null;
            if(factoryAttribte != null)
                moduleFactory = factoryAttribte.Factory;

            return moduleFactory ?? new ModuleFactory();
        }

        /// <summary>
        /// Run the supplied assembly as a module.
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="args"></param>
        internal static void Run(Assembly assembly, IDictionary<string, string> args)
        {
            if(PContext.ExecutingModule != null)
                throw new InvalidOperationException("Executing module is already set.");

            string sProvider;
            ModuleDatabaseProvider provider = ModuleDatabaseProvider.PostgreSql;
            if(args.TryGetValue("provider", out sProvider) && !Enum.TryParse(sProvider, out provider))
                provider = ModuleDatabaseProvider.PostgreSql;

            ModuleLoadFlags flags = ModuleLoadFlags.ExecutingModule;
            // NOTE: by default attribute debug mode is not set or set with false and we need then not to include debug mode LoadFlag in flags.
            if(assembly.GetCustomAttributes(typeof(DebugModeAttribute), false).Any(a => ((DebugModeAttribute)a).Value))
                flags |= ModuleLoadFlags.LoadInDebugMode;
            
            // NOTE: retrieves factory
            ModuleFactory factory = GetFactoryFor(assembly);
            // NOTE: creating module using factroy
            IModule module = factory.CreateModule(assembly, flags, provider);

            // NOTE: creates runner using factory
            IModuleRunner runner = factory.CreateRunner(assembly);
            if(runner != null)
            {
                // NOTE: check whether module has already continued execution or not; if continued then stop
                if(!assembly
                        .GetCustomAttributes(true)
                        .OfType<ISelfHandleAttribute>()
                        .All(a => a.Handle(module)))
                {
                    return;
                }

                LifeCycleMonitor.NotifyModuleRun();
                runner.Run(module, args);
            }
        }

        /// <summary>
        /// Loads the specified module assembly with the specified flags.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="flags">The flags.</param>
        /// <param name="databaseProvider"></param>
        /// <returns></returns>
        public static IModule Load(string name, ModuleLoadFlags flags, ModuleDatabaseProvider databaseProvider)
        {
            Assembly assembly = ModuleFactory.LoadModuleAssembly(name);
            if(assembly == null)
                return null;
            return GetFactoryFor(assembly).CreateModule(assembly, flags, databaseProvider);
        }

        public object GetData(string key)
        {
            object value;
            if(!_dataDictionary.TryGetValue(key, out value))
                return null;
            return value;
        }

        public void SetData(string key, object value)
        {
            // NOTE: value updating happens atomically
            _dataDictionary.AddOrUpdate(key, value, (k, o) => value);
        }

        public object GetOrSetData(string key, Func<object> valueFactory)
        {
            // NOTE: getting/setting value happens atomically
            return _dataDictionary.GetOrAdd(key, k => valueFactory());
        }
    }
}
