/*
 * Maps the calling assembly to its loaded module and caches one resource manager per assembly
 * name. Both lookups fall back to PContext.ExecutingModule, which must be set before any member
 * here is used.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace JALNOTIX.Core
{
    public static class LocalContext
    {
        static LocalContext()
        {
            LoadedModules = new Dictionary<string, IModule>();
            LoadedResources = new Dictionary<string, IResourceManager>();
        }

        internal static IDictionary<string, IModule> LoadedModules { get; private set; }
        internal static IDictionary<string, IResourceManager> LoadedResources { get; private set; }

        /// <summary>
        /// Matches by assembly simple name: the executing module first, then LoadedModules, and the
        /// executing module again when the name is unknown.
        /// </summary>
        internal static IModule GetModule(Assembly assembly)
        {
            var assemblyName = assembly.GetName().Name;

            if (PContext.ExecutingModule.Context.Name.Equals(assemblyName))
                return PContext.ExecutingModule;

            IModule module = null;

            if (!LoadedModules.TryGetValue(assemblyName, out module))
                module = PContext.ExecutingModule;

            return module;
        }


        public static IModule CurrentModule
        {
            // GetCallingAssembly yields the assembly whose code reads this property, so each
            // module sees its own module.
            get { return GetModule(Assembly.GetCallingAssembly()); }
        }
        public static IResourceManager Resources
        {
            get
            {
                var callingAssembly = Assembly.GetCallingAssembly();
                var assemblyName = callingAssembly.GetName().Name;

                IResourceManager manager;

                // The lock makes lookup, creation and insertion one step, so concurrent first
                // reads from one assembly yield a single manager.
                lock (LoadedResources)
                {
                    if (LoadedResources.TryGetValue(assemblyName, out manager))
                        return manager;

                    var module = GetModule(callingAssembly);

                    // When GetModule fell back, the executing module's manager is cached under the
                    // caller's assembly name.
                    manager = module.Resources.GetManager();
                    LoadedResources.Add(assemblyName, manager);

                    return manager;
                }
            }
        }
    }
}
