using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Routing;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using Calvanex.Core.Extensibility;
using Calvanex.Core.Routing;
using JALNOTIX.Core.Data.NHibernate;
using CL = System.Collections.ObjectModel;
using System.Reflection;
using JALNOTIX.Core.Packing;

namespace Calvanex.Core
{
    public class CalvanexModulePluginsContext : IModulePluginsContext
    {
        private Lazy<IExtender> _extender;
        private IModule _module;

        public CalvanexModulePluginsContext(IModule module)
        {
            _module = module;
            Collector = CreatePluginCollector();
            _extender = new Lazy<Extensibility.IExtender>(CreateExtender);
        }

        protected virtual PluginCollector CreatePluginCollector()
        {
            return new CalvanexPluginCollector();
        }

        protected virtual Extensibility.IExtender CreateExtender()
        {
            return new Extensibility.Extender();
        }

        /// <summary>
        /// If the module implements mounting operations, we mount using mount point
        /// </summary>
        /// <param name="mountPoint">Mount point to mount to</param>
        /// <param name="plugin">Plugin to mount resources from</param>
        protected void RegisterMountable(IMountPoint mountPoint, PluginModule plugin)
        {
            var paths = plugin.Resources.GetReader() as IMountable;
            if (paths != null)
                mountPoint.Mount(paths);
        }

        /// <summary>
        /// Since we can not make precompilation in runtime, we add our predefined views manually
        /// </summary>
        /// <param name="view">View to add</param>
        protected void RegisterView(View view)
        {
            if (CalvanexApplication.PrecompiledData.ContainsKey(view.VirtualPath))
            {
                throw new InvalidOperationException("View with the same name already exists: " + view.Type.FullName);
            }
            CalvanexApplication.PrecompiledData.Add(view.VirtualPath, view.Type);
        }

        protected void RegisterViews(IModule module)
        {
            foreach (var view in Collector.GetViews(module))
                RegisterView(view);
        }

        protected virtual void RegisterExtensions(IExtender extender)
        {
            extender.RegisterExtensions(_module);
            foreach (PluginModule plugin in GetPlugins())
                extender.RegisterExtensions(plugin);
        }

        public IExtender GetExtender()
        {
            return _extender.Value;
        }

        public PluginCollector Collector { get; private set; }

        /// <summary>
        /// Gets a list of plugins for this module
        /// </summary>
        /// <returns>list of plugins</returns>
        public IEnumerable<PluginModule> GetPlugins()
        {
            return Collector.GetPlugins(_module);
        }

        /// <summary>
        /// Here we register routes for plugins
        /// </summary>
        /// <param name="areas">List of areas to add routes to</param>
        /// <param name="routes">Context to add route to</param>
        public void RegisterRoutes(CalvanexAreaCollection areas, RouteCollection routes)
        {
            foreach (PluginModule plugin in GetPlugins())
            {
                plugin.RegisterRoutes(areas, routes);
            }
        }

        /// <summary>
        /// Registers module and its plugins
        /// </summary>
        public virtual void RegisterModuleAndPlugins()
        {
            IExtender extender = GetExtender();
            extender.RegisterExtensionPoints(_module);
            RegisterViews(_module);
            foreach (PluginModule plugin in GetPlugins())
            {
                plugin.SetupKernel(plugin.Kernel.Binder);
                RegisterViews(plugin);
                extender.RegisterExtensionPoints(plugin);
            }
            RegisterExtensions(extender);
        }

        public void MountResources(IMountPoint mountPoint)
        {
            foreach (var plugin in GetPlugins())
                RegisterMountable(mountPoint, plugin);
        }
    }
}
