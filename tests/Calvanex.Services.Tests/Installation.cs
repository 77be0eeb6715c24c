using System;
using System.IO;
using JALNOTIX.Core;
using JALNOTIX.Core.Properties;

namespace Calvanex.Services.Tests
{
    /// <summary>
    /// One installation folder for the whole run (the platform's root is fixed at its first use),
    /// with this assembly installed as module and the database from CALVANEX_TEST_PG.
    /// </summary>
    internal static class Installation
    {
        public static readonly string ModuleName = typeof(Installation).Assembly.GetName().Name;
        public static readonly string Root;
        public static readonly string ConnectionString;

        static Installation()
        {
            Root = Path.Combine(Path.GetTempPath(), "calvanex-services-tests-" + Guid.NewGuid().ToString("N"));
            // The test assembly is installed as a module, so that it can be the executing module.
            var moduleFolder = Path.Combine(Root, "modules", ModuleName);
            Directory.CreateDirectory(moduleFolder);
            File.Copy(typeof(Installation).Assembly.Location, Path.Combine(moduleFolder, ModuleName + ".dll"));
            Environment.SetEnvironmentVariable(PlatformPaths.RootVariable, Root);
            ConnectionString = Environment.GetEnvironmentVariable("CALVANEX_TEST_PG")
                ?? "Host=127.0.0.1;Port=5555;Username=postgres;Password=postgres;Database=Calvanex";
            Settings.Default["PostgreSqlConnectionString"] = ConnectionString;
        }

        public static void Ensure()
        {
        }

        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
