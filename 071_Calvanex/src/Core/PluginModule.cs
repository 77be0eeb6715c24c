using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Core.Routing;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Initialization;

namespace Calvanex.Core
{
    /// <summary>
    /// A plugin of a Calvanex module (modules/Calvanex.&lt;Name&gt;), loaded by PluginCollector. Its
    /// name is the folder name without "Calvanex."; its controllers form the area of that name.
    /// </summary>
    public class PluginModule : PModule
    {
        public PluginModule(IModuleContext context, IModuleKernel kernel)
            : base(context, kernel)
        {
        }

        public string PluginName { get; private set; }

        public void SetName(string name)
        {
            PluginName = name;
        }

        /// <summary>
        /// Adds the plugin's bindings to its kernel (run once, when the module registers its
        /// plugins); a plugin with bindings of its own overrides it.
        /// </summary>
        public virtual void SetupKernel(IBindingBuilder binder)
        {
        }

        /// <summary>
        /// Registers the plugin's controllers as the area named after the plugin, with the area's
        /// default route.
        /// </summary>
        public virtual void RegisterRoutes(CalvanexAreaCollection areas, RouteCollection routes)
        {
            var area = new CalvanexArea(this, routes);
            areas.Add(area);
            area.Context.MapRoute(PluginName + "_default", PluginName + "/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional });
        }

        /// <summary>
        /// Run once when the module's schema is first initialized, after the base settings and the
        /// catalogue are stored, in the same session; a plugin with data of its own overrides it.
        /// </summary>
        public virtual void InitializeModule(ISessionManager sessionManager, IRepositoryFactory repositoryFactory)
        {
        }
    }
}
