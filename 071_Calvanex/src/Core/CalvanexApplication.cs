using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Core.Mvc;
using Calvanex.Core.Routing;
using Calvanex.Core.Web;
using JALNOTIX.Core;
using JALNOTIX.Core.Logging;
using JALNOTIX.Core.Web.Mvc;
using log4net;

namespace Calvanex.Core
{
    /// <summary>
    /// The Global class of the web application (FileGenerator requires exactly one exported
    /// HttpApplication in the module assembly). It holds the precompiled views by virtual path,
    /// serves them through CalvanexViewEngine, and at start registers the module and its plugins,
    /// their controllers as areas and their routes.
    /// </summary>
    public class CalvanexApplication : PlatformMvcApplication
    {
        public static readonly ILog Logger = Log.CreateLogger("Calvanex");

        /// <summary>
        /// Virtual path of each view (see View) to its precompiled type.
        /// </summary>
        public static readonly IDictionary<string, Type> PrecompiledData =
            new Dictionary<string, Type>(StringComparer.InvariantCultureIgnoreCase);

        public static bool GodMode => Properties.Settings.Default.CalvanexConfigurationGodMode;

        public static bool InternalFeaturesMode { get; set; }

        protected override void RegisterViewEngine(ViewEngineCollection engines)
        {
            engines.Clear();
            engines.Add(new CalvanexViewEngine());
        }

        protected override void OnApplicationStart()
        {
            var module = (CalvanexModule)PContext.ExecutingModule;
            module.Plugins.RegisterModuleAndPlugins();

            ControllerBuilder.Current.SetControllerFactory(new CalvanexControllerFactory());

            var controllers = module.Context.Assembly.GetExportedTypes()
                .Where(t => !t.IsAbstract && typeof(IController).IsAssignableFrom(t));
            AreasTable.Areas.Add("*", new CalvanexArea("*", RouteTable.Routes, controllers));
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });

            module.Plugins.RegisterRoutes(AreasTable.Areas, RouteTable.Routes);

            GlobalFilters.Filters.Add(new HandleMvcErrorsAttribute());
        }
    }
}
