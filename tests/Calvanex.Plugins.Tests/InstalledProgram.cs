using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Calvanex.Core;
using JALNOTIX.Core;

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
        public void HostAspNetApplication()
        {
            AppDomain.CurrentDomain.SetData(".appPath", Path.Combine(Root, "modules", "Calvanex") + Path.DirectorySeparatorChar);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        public void Dispose()
        {
            try { Directory.Delete(Root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
