using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.UI;
using System.Xml.Linq;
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
        /// catalogue's (OrmLiteCatalogueSchemaInitializer).
        /// </summary>
        public string Render(string path, object model, string masterPath = null)
        {
            if (!_hosted)
            {
                new XElement("preserve", new XAttribute("resultType", 3), new XAttribute("virtualPath", ContentsMasterPage.VirtualPath),
                    new XAttribute("assembly", typeof(ContentsMasterPage).Assembly.GetName().Name), new XAttribute("type", typeof(ContentsMasterPage).FullName))
                    .Save(Path.Combine(Root, "modules", "Calvanex", "bin", "ContentsMasterPage.compiled"));
                HostAspNetApplication();
#pragma warning disable 612, 618
                AppDomain.CurrentDomain.AppendPrivatePath("bin");
                new FileGenerator(Module.Context, Module.Plugins).EnsureCompiledRequirements();
#pragma warning restore 612, 618
                new SchemaExport(Module.Database.GetConfiguration()).Create(false, true);
                new OrmLiteCatalogueSchemaInitializer().CreateSchema(new PostgreSqlConnectionFactoryFactory(), false);
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new CalvanexViewEngine());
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
            var view = new CalvanexCompiledView(controllerContext, path, masterPath);
            view.Render(new ViewContext(controllerContext, view, new ViewDataDictionary(model), new TempDataDictionary(), output), output);
            return output.ToString();
        }

        /// <summary>
        /// A master page of the test's own, given to a page the way the view engine gives a controller's master
        /// name: it writes each content template of the page after a comment naming its placeholder. For the
        /// pages on the admin layout, whose navigation asks the program's role provider for the user's roles
        /// (a role manager the installed web.config does not configure).
        /// </summary>
        public class ContentsMasterPage : MasterPage
        {
            public const string VirtualPath = "/Views/Shared/Contents.master";

            protected override void Render(HtmlTextWriter writer)
            {
                foreach (DictionaryEntry content in ContentTemplates)
                {
                    var container = new Control();
                    ((ITemplate)content.Value).InstantiateIn(container);
                    writer.Write("<!--" + content.Key + "-->");
                    container.RenderControl(writer);
                }
            }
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
