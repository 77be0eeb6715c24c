using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using Calvanex.Core.Data;
using System.Reflection;

namespace Calvanex.Core
{
    public class PluginCollector
    {
        private const string PluginCollectorModuleDataKey = "PluginCollector::Plugins";

        public virtual IEnumerable<string> EnumeratePluginNames(IModuleContext moduleContext)
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Gets a list of plugins for module, that is located in module/plugins directory
        /// </summary>
        /// <param name="module">module to search plugins for</param>
        /// <returns>list of plugins for the provided module</returns>
        public virtual IEnumerable<PluginModule> GetPlugins(IModule module)
        {
            return (IEnumerable<PluginModule>)module.GetOrSetData(PluginCollectorModuleDataKey, () => EnumeratePlugins(module.Context).ToList());
        }

        /// <summary>
        /// Commonly, a plugin's directory starts with containing module's directory.
        /// So the plugin's name can be found between module plugin's directory and containing directory slash and containing directory.
        /// </summary>
        /// <param name="currentModuleContext">Containing module context</param>
        /// <param name="pluginModule">Plugin module object</param>
        /// <returns>Plugin name</returns>
        protected virtual string GetPluginName(IModuleContext currentModuleContext, PluginModule pluginModule)
        {
            return pluginModule.Context.Name.Substring(currentModuleContext.Name.Length + 1);
        }

        /// <summary>
        /// Gets module plugin list from the provided module context
        /// </summary>
        /// <param name="moduleContext">Containing module context</param>
        /// <returns>List of module plugins</returns>
        protected IEnumerable<PluginModule> EnumeratePlugins(IModuleContext moduleContext)
        {
            var flags = ModuleLoadFlags.Eclm;
            if (moduleContext.Flags.HasFlag(ModuleLoadFlags.EclxView))
                flags |= ModuleLoadFlags.EclxView;
            if (moduleContext.Flags.HasFlag(ModuleLoadFlags.Eclproj))
                flags |= ModuleLoadFlags.Eclproj;
            var plugins = EnumeratePluginNames(moduleContext)
				.Select(n => PModule.Load(n, flags, ModuleDatabaseProvider.NHibernate))
                .OfType<PluginModule>();
            foreach (var p in plugins)
            {
                p.SetName(GetPluginName(moduleContext, p));
                yield return p;
            }
        }

        public IEnumerable<Type> GetEntities(Assembly assembly)
        {
            return assembly.GetTypes()
                .Where(t => TypeUtility.IsEntity(t));
        }

        public IEnumerable<Type> GetEntities(IModule module)
        {
            return GetEntities(module.Context.Assembly);
        }

        public IEnumerable<Type> GetMappingOverrides(Assembly assembly)
        {
            return assembly.GetTypes()
                .Where(t => TypeUtility.IsAutoMappingOverride(t));
        }

        public IEnumerable<Type> GetMappingOverrides(IModule module)
        {
            return GetMappingOverrides(module.Context.Assembly);
        }

        public IEnumerable<View> GetViews(IModule module)
        {
            var viewsAssemblyName = string.Format("{0}.Views.dll", module.Context.Name);
            var viewsAssemblyPath = Path.Combine(module.Context.Location, viewsAssemblyName);

            if (!File.Exists(viewsAssemblyPath))
                return Enumerable.Empty<View>();

            var viewsAssembly = Assembly.LoadFrom(viewsAssemblyPath);
            return viewsAssembly.GetExportedTypes().Select(t => new View(module, t));
        }
    }
}
