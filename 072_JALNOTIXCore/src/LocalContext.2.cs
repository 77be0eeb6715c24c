/*
 * A process-wide lookup of modules and their resource managers, keyed by assembly simple name.
 * ModuleFactory fills LoadedModules. Callers reach their own module and resources through
 * CurrentModule and Resources, which identify the caller by its assembly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using JALNOTIX.Core.Security;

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
        /// Requires an executing module. When the name is neither that module's nor a loaded
        /// module's, it falls back to the executing module.
        /// </summary>
        internal static IModule GetModule(Assembly assembly)
        {
            var name = assembly.GetName().Name;

            if (PContext.ExecutingModule.Context.Name.Equals(name))
            {
                return PContext.ExecutingModule;
            }

            IModule mod;
            if (LoadedModules.TryGetValue(name, out mod) == false)
            {
                mod = PContext.ExecutingModule;
            }
            return mod;
        }

        public static IModule CurrentModule
        {
            get
            {
                // GetCallingAssembly here yields the assembly whose code read this property.
                return GetModule(System.Reflection.Assembly.GetCallingAssembly());
            }
        }

        public static IResourceManager Resources
        {
            get
            {
                var assembly = System.Reflection.Assembly.GetCallingAssembly();
                var name = assembly.GetName().Name;

                IResourceManager resources;
                if (LoadedResources.TryGetValue(name, out resources))
                {
                    return resources;
                }

                // The manager is built once per assembly name and cached, so later reads return
                // the same instance.
                var mod = GetModule(assembly);
                resources = mod.Resources.GetManager();
                LoadedResources.Add(name, resources);

                return resources;

            }
        }
    }
}
