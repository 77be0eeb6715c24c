using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using JALNOTIX.Core;
using JALNOTIX.Core.Web;
using JALNOTIX.Core.Web.Hosting;

namespace Calvanex.Web.Tests
{
    /// <summary>
    /// The test classes sharing the one web program of the test process (the installed module can be
    /// created once in a process).
    /// </summary>
    [Xunit.CollectionDefinition("web program")]
    public class WebProgramCollection : Xunit.ICollectionFixture<WebProgram>
    {
    }

    /// <summary>
    /// The web program installed by the README's layout command into a folder of its own and
    /// started in this process as the platform starts it: the installed module assembly's factory
    /// creates the module and its runner (CalvanexRunner), which serves it on a free port of
    /// 127.0.0.1. The module's own server factory is wrapped only to stop the server at the end.
    /// </summary>
    public sealed class WebProgram : IDisposable
    {
        private readonly List<IHttpServer> _servers = new List<IHttpServer>();

        public WebProgram()
        {
            var repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(WebProgram).Assembly.Location), "../../../../.."));
            var root = Path.Combine(Path.GetTempPath(), "calvanex-web-tests-" + Guid.NewGuid().ToString("N"));
            var layout = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(repo, ".ci/calvanex/layout") + "\" \"" + root + "\"") { UseShellExecute = false });
            layout.WaitForExit();
            if (layout.ExitCode != 0)
                throw new InvalidOperationException("The layout command failed with exit code " + layout.ExitCode);
            Environment.SetEnvironmentVariable(PlatformPaths.RootVariable, root);
            Root = root;

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var assembly = ModuleFactory.LoadModuleAssembly("Calvanex");
            var factory = PModule.GetFactoryFor(assembly);
            var module = (AspNetModule)factory.CreateModule(Platform.DefaultNode, assembly, ModuleLoadFlags.ExecutingModule, ModuleDatabaseProvider.PostgreSql);
            Module = module;
            module.HttpServerFactory = new Recording(module.HttpServerFactory, _servers);
            factory.CreateRunner(assembly).Run(module, new Dictionary<string, string> { { "provider", "PostgreSql" }, { "ip", "127.0.0.1" }, { "port", port.ToString() } });
            Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + port + "/"), Timeout = TimeSpan.FromMinutes(2) };
        }

        public HttpClient Client { get; private set; }

        public AspNetModule Module { get; private set; }

        public string Root { get; private set; }

        public void Dispose()
        {
            Client.Dispose();
            foreach (var server in _servers)
                server.Stop();
            try { Directory.Delete(Root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        private sealed class Recording : IHttpServerFactory
        {
            private readonly IHttpServerFactory _inner;
            private readonly List<IHttpServer> _servers;

            public Recording(IHttpServerFactory inner, List<IHttpServer> servers)
            {
                _inner = inner;
                _servers = servers;
            }

            public IHttpServer CreateServer(string applicationName, string virtualPath = "/")
            {
                var server = _inner.CreateServer(applicationName, virtualPath);
                _servers.Add(server);
                return server;
            }
        }
    }
}
