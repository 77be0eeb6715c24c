using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Core.Mvc;
using Calvanex.Core.Routing;
using Calvanex.Core.Web;
using Calvanex.Reporting;
using Calvanex.Service.Implementation;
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
    /// their controllers as areas and their routes, the error filter and the /api/ services.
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

        /// <summary>
        /// The ASP.NET domain starts empty: the module is created here once more, as the runner
        /// created it in the process's first domain, from the process's command line.
        /// </summary>
        protected override void Application_Start()
        {
            if (PContext.ExecutingModule == null)
            {
                var args = Environment.GetCommandLineArgs()
                    .Where(a => a.StartsWith("/") && a.Contains(':'))
                    .Select(a => a.Substring(1).Split(new[] { ':' }, 2))
                    .GroupBy(p => p[0], StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(g => g.Key, g => g.Last()[1], StringComparer.OrdinalIgnoreCase);
                string providerName;
                ModuleDatabaseProvider provider;
                if (!args.TryGetValue("provider", out providerName) || !Enum.TryParse(providerName, out provider))
                    provider = ModuleDatabaseProvider.PostgreSql;
                var assembly = typeof(CalvanexApplication).Assembly;
                PModule.GetFactoryFor(assembly).CreateModule(ModuleFactory.GetNodeDataOrDefault(args), assembly, ModuleLoadFlags.ExecutingModule, provider);
            }
            base.Application_Start();
        }

        /// <summary>
        /// No resource package here: the module's files are served from its folder.
        /// </summary>
        protected override void RegisterVirtualPathProvider()
        {
        }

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

            // The main module's controllers: those of the assemblies in the module's folder (031's
            // too), the module's own first, so that a controller of the same name elsewhere wins.
            var controllers = new[] { module.Context.Assembly }
                .Concat(Directory.GetFiles(module.Context.Location, "*.dll", SearchOption.TopDirectoryOnly)
                    .Select(f => Assembly.Load(AssemblyName.GetAssemblyName(f))))
                .Distinct()
                .SelectMany(a => a.GetExportedTypes())
                .Where(t => !t.IsAbstract && typeof(IController).IsAssignableFrom(t));
            AreasTable.Areas.Add("*", new CalvanexArea("*", RouteTable.Routes, controllers));

            RegisterRoutes(module, RouteTable.Routes);

            GlobalFilters.Filters.Add(new HandleMvcErrorsAttribute());

            new CalvanexAppHost(module.Database, module.Kernel.Resolver.Resolve<IReportEngine>()).Init();
        }

        /// <summary>
        /// The module's routes, the plugins' areas with theirs, and the default route last.
        /// </summary>
        public static void RegisterRoutes(CalvanexModule module, RouteCollection routes)
        {
            // The /!/ modules and handlers of Web.config answer their paths, not MVC.
            routes.IgnoreRoute("!/{*path}");
            routes.MapRoute("AuthAdmin", "AuthAdmin/{action}",
                new { controller = "AuthAdmin", action = "Admin" }).DataTokens["area"] = "Auth";
            routes.MapRoute("Prepare_SelectCourse", "Prepare/SelectCourse/{id}",
                new { controller = "StHome", action = "SelectCourse", id = UrlParameter.Optional }).DataTokens["area"] = "Prepare";

            module.Plugins.RegisterRoutes(AreasTable.Areas, routes);

            // Last: it matches any path of up to three segments.
            routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
