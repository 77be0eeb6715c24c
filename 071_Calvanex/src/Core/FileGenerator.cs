/*
 * Writes the marker files of a non-updatable precompiled ASP.NET site for a module. These are the
 * bin folder, a .compiled file for the application class, PrecompiledApp.config, and .compiled
 * files for master page views of the module and its plugins. EnsureCompiledRequirements runs these
 * steps in order, creating bin first because the other files are written into it. Every file is
 * written only when absent, so existing ones are left as they are.
 */
using System;
using System.Linq;
using System.Web;
using System.IO;
using System.Reflection;
using JALNOTIX.Core;
using System.Xml.Linq;
using System.Web.Compilation;
using System.Web.Mvc;
using System.Web.Hosting;

namespace Calvanex.Core
{
    [Obsolete]
    public class FileGenerator
    {
        private IModuleContext _moduleContext;
        private IModulePluginsContext _pluginsContext;
		private string _compiledDir;

        public FileGenerator(IModuleContext moduleContext, IModulePluginsContext pluginsContext)
        {
            _moduleContext = moduleContext;
            _pluginsContext = pluginsContext;
            var workDir = _moduleContext.Location;
			// All .compiled files go into the bin folder under the module location.
			_compiledDir = Path.Combine(workDir, "bin");
        }

        private void CreatePrecompiledConfig()
        {
            var workDir = _moduleContext.Location;
            var compiledConfigFile = Path.Combine(workDir, "PrecompiledApp.config");
            // An existing config file is kept, whatever its content.
            if (!File.Exists(compiledConfigFile))
                File.WriteAllText(compiledConfigFile, @"<precompiledApp version=""2"" updatable=""false""/>");
        }

        private void CreateAppCompiled()
        {
			var appCompiledFile = Path.Combine(_compiledDir, _moduleContext.Name + ".compiled");
            if (!File.Exists(appCompiledFile))
            {
                // Single requires exactly one exported HttpApplication type in the module assembly
                // and throws on none or several.
                var appType = _moduleContext.Assembly.GetExportedTypes().Single(t => typeof(HttpApplication).IsAssignableFrom(t));
				CreateCompiled(appType, "/global.asax", appCompiledFile);
            }
        }

		private static void CreateViewCompiled(View view, string compiledDir)
        {
			var viewCompiledFile = Path.Combine(compiledDir, view.Type.FullName + ".compiled");

			// Only views whose type name ends in MasterPage get a .compiled file; other views are
			// skipped.
			if (view.Type.FullName.EndsWith("MasterPage") && !File.Exists(viewCompiledFile))
				CreateCompiled(view.Type, view.VirtualPath, viewCompiledFile);
        }

        private static void CreateCompiled(Type type, string virtualPath, string path)
        {
            // Application types are written with resultType 8 and all other types with 3.
            var resultType = typeof(HttpApplication).IsAssignableFrom(type) ? 8 : 3;
            var document = new XDocument(
                new XElement(XName.Get("preserve"),
                    new XAttribute(XName.Get("resultType"), resultType),
                    new XAttribute(XName.Get("virtualPath"), virtualPath),
                    new XAttribute(XName.Get("assembly"), type.Assembly.GetName().Name),
                    new XAttribute(XName.Get("type"), type.FullName)
                    )
                );
            document.Save(path);
        }

        private void CreateCompiledDir()
        {
			if (!Directory.Exists(_compiledDir)) Directory.CreateDirectory(_compiledDir);
        }

        private void CreateViewsCompiled()
        {
            // The module's own views are handled after those of every plugin name the collector
            // reports.
            var allModules = _pluginsContext.Collector.EnumeratePluginNames(_moduleContext).Concat(Enumerable.Repeat(_moduleContext.Name, 1));
            foreach (var mod in allModules)
				CreateViewsCompiled(mod, _compiledDir);
        }

        public static void CreateViewsCompiled(string moduleName, string compiledDir)
        {
            var viewsAssemblyName = string.Format("{0}.Views.dll", moduleName);
            var viewsAssemblyPath = Path.Combine(PlatformPaths.Default.Modules, moduleName, viewsAssemblyName);

            // A module or plugin without a Views.dll in its module folder produces no files.
            if (!File.Exists(viewsAssemblyPath))
                return;

            var modAssemblyPath = Path.Combine(PlatformPaths.Default.Modules, moduleName, moduleName + ".dll");

            // A reflection-only load takes its references reflection-only too: from the ASP.NET domain's
            // bin, which holds every assembly that domain resolves (a plugin's views reference the module's
            // assemblies and other plugins' from their own folders), else by name.
            ResolveEventHandler resolveHandler = (sender, args) => ReflectionOnlyLoad(args.Name, compiledDir);
            // The handler stays attached only while this module's assemblies are inspected and is
            // removed after the loop.
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += resolveHandler;

            var moduleAssembly = PModule.LoadEclAssemblyReflectionOnly(modAssemblyPath);
            var viewsAssembly = Assembly.ReflectionOnlyLoadFrom(viewsAssemblyPath);
            // Views are built from the reflection-only module assembly and every exported type of
            // the views assembly.
            var views = viewsAssembly.GetExportedTypes().Select(t => new View(moduleAssembly, t));

            foreach (var appView in views)
                CreateViewCompiled(appView, compiledDir);

            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= resolveHandler;
        }

        private static Assembly ReflectionOnlyLoad(string name, string binDir)
        {
            // Resolution order: an assembly already loaded reflection-only with the exact full
            // name, then the name plus .dll in the bin folder, then a reflection-only load by
            // name.
            var file = Path.Combine(binDir, new AssemblyName(name).Name + ".dll");
            return AppDomain.CurrentDomain.ReflectionOnlyGetAssemblies().FirstOrDefault(a => a.FullName == name)
                ?? (File.Exists(file) ? Assembly.ReflectionOnlyLoadFrom(file) : Assembly.ReflectionOnlyLoad(name));
        }

        public void EnsureCompiledRequirements()
        {
            CreateCompiledDir();
            CreateAppCompiled();
            CreatePrecompiledConfig();
            CreateViewsCompiled();
        }
    }
}
