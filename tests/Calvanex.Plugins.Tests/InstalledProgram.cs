using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Core;
using Calvanex.Core.Mvc;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using JALNOTIX.Core;
using NHibernate.Tool.hbm2ddl;

namespace Calvanex.Plugins.Tests
{
    [Xunit.CollectionDefinition("installed program")]
    public class InstalledProgramCollection : Xunit.ICollectionFixture<InstalledProgram>
    {
    }

    /// <summary>
    /// The web program installed by the README's layout command into a folder of its own, its module
    /// created through the installed Calvanex.dll's factory as the program's start creates it, and its
    /// plugins and views registered as CalvanexApplication.OnApplicationStart registers them.
    /// </summary>
    public sealed class InstalledProgram : IDisposable
    {
        public InstalledProgram()
        {
            var repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(InstalledProgram).Assembly.Location), "../../../../.."));
            Root = Path.Combine(Path.GetTempPath(), "calvanex-plugins-tests-" + Guid.NewGuid().ToString("N"));
            var layout = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(repo, ".ci/calvanex/layout") + "\" \"" + Root + "\"") { UseShellExecute = false });
            layout.WaitForExit();
            if (layout.ExitCode != 0)
                throw new InvalidOperationException("The layout command failed with exit code " + layout.ExitCode);
            Environment.SetEnvironmentVariable(PlatformPaths.RootVariable, Root);

            var assembly = ModuleFactory.LoadModuleAssembly("Calvanex");
            Module = (CalvanexModule)PModule.GetFactoryFor(assembly).CreateModule(Platform.DefaultNode, assembly, ModuleLoadFlags.ExecutingModule, ModuleDatabaseProvider.PostgreSql);
            Module.Plugins.RegisterModuleAndPlugins();
        }

        private bool _hosted;

        public string Root { get; private set; }

        public CalvanexModule Module { get; private set; }

        public PluginModule Plugin(string name)
        {
            return Module.Plugins.GetPlugins().Single(p => p.PluginName == name);
        }

        /// <summary>
        /// The ASP.NET application folder and path of the installed module, as the program's runner
        /// hosts it, for the pages that read their configuration when they are created.
        /// </summary>
        private void HostAspNetApplication()
        {
            AppDomain.CurrentDomain.SetData(".appPath", Path.Combine(Root, "modules", "Calvanex") + Path.DirectorySeparatorChar);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// Renders the view registered under the path through the program's view (CalvanexCompiledView) in a
        /// request of the hosted module, with the model, the program's view engine finding its partials by the
        /// controller of the path's folder (a controller of the plugin's assembly, as the plugin's own, which
        /// is not in the repository, would be): a page's master page is found through the precompilation
        /// files, written by the program's FileGenerator as CalvanexRunner writes them before ASP.NET starts,
        /// and reads its settings from the module's tables (NHibernate's export of its mappings) and the
        /// catalogue's (OrmLiteCatalogueSchemaInitializer); the routes are mapped as the program's start maps them.
        /// </summary>
        public string Render(string path, object model)
        {
            if (!_hosted)
            {
                HostAspNetApplication();
#pragma warning disable 612, 618
                AppDomain.CurrentDomain.AppendPrivatePath("bin");
                new FileGenerator(Module.Context, Module.Plugins).EnsureCompiledRequirements();
#pragma warning restore 612, 618
                new SchemaExport(Module.Database.GetConfiguration()).Create(false, true);
                new OrmLiteCatalogueSchemaInitializer().CreateSchema(new PostgreSqlConnectionFactoryFactory(), false);
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new CalvanexViewEngine());
                ControllerBuilder.Current.SetControllerFactory(new CalvanexControllerFactory());
                CalvanexApplication.RegisterRoutes(Module, RouteTable.Routes);
                _hosted = true;
            }

            var segments = path.Split('/');
            var output = new StringWriter();
            var http = new HttpContext(new ModuleWorkerRequest(Path.Combine(Root, "modules", "Calvanex"), path.TrimStart('/'), output));
            HttpContext.Current = http;
            var route = new RouteData();
            route.Values["controller"] = segments[3];
            route.Values["action"] = Path.GetFileNameWithoutExtension(path);
            var controllerContext = new ControllerContext(new HttpContextWrapper(http), route, PluginController(segments[1], segments[3]));
            var view = new CalvanexCompiledView(controllerContext, path, null);
            view.Render(new ViewContext(controllerContext, view, new ViewDataDictionary(model), new TempDataDictionary(), output), output);
            return output.ToString();
        }

        private static Controller PluginController(string plugin, string name)
        {
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(plugin), AssemblyBuilderAccess.Run);
            var type = assembly.DefineDynamicModule(plugin).DefineType(plugin + ".Controllers." + name + "Controller", TypeAttributes.Public, typeof(Controller));
            return (Controller)Activator.CreateInstance(type.CreateType());
        }

        /// <summary>
        /// A request of the module's application at "/", its paths mapped into the module's folder.
        /// </summary>
        private class ModuleWorkerRequest : SimpleWorkerRequest
        {
            private readonly string _folder;

            public ModuleWorkerRequest(string folder, string page, TextWriter output)
                : base("/", folder, page, string.Empty, output)
            {
                _folder = folder;
            }

            public override string MapPath(string path)
            {
                return Path.Combine(_folder, path.TrimStart('/'));
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
