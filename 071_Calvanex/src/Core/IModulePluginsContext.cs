/*
 * Contract giving a module its plugins and extender, and letting it register routes, register
 * itself with its plugins, and mount resources.
 */
using Calvanex.Core.Extensibility;
using Calvanex.Core.Routing;
using JALNOTIX.Core;
using JALNOTIX.Core.Packing;
using System.Collections.Generic;
using System.Web.Routing;

namespace Calvanex.Core
{
    public interface IModulePluginsContext
    {
        PluginCollector Collector
        {
            get;
        }

        IEnumerable<PluginModule> GetPlugins();
        IExtender GetExtender();
        void RegisterRoutes(CalvanexAreaCollection areas, RouteCollection routes);
        void RegisterModuleAndPlugins();
        void MountResources(IMountPoint mountPoint);
    }
}
