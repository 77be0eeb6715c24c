using System;
using System.Collections.Generic;
using System.Net;
using Calvanex.Core.Properties;
using JALNOTIX.Core;
using JALNOTIX.Core.Web;
using JALNOTIX.Core.Web.Hosting;

namespace Calvanex.Core
{
    /// <summary>
    /// Serves a Calvanex module's web application in process: the module's HTTP server on the
    /// address and port of the start's /ip: and /port: arguments, else on any address and the
    /// configured server port (9001), after the FileGenerator's precompilation files are written.
    /// </summary>
    public class CalvanexRunner : AspNetModuleRunner
    {
        public override void Run(IModule module, IDictionary<string, string> moduleParams)
        {
            var aspNetModule = module as AspNetModule;
            if (aspNetModule == null)
                throw new ArgumentException("Module " + module.Context.Name + " is not a web module.", "module");

            // The precompilation files (PrecompiledApp.config, bin/*.compiled for the Global class
            // and the master pages) are read when the ASP.NET domain starts, so they are written first.
            var calvanexModule = module as CalvanexModule;
            if (calvanexModule != null)
                new FileGenerator(module.Context, calvanexModule.Plugins).EnsureCompiledRequirements();

            var server = ConfigureHttpServerProvider(aspNetModule);
            CreateDummyDll(aspNetModule);

            string value;
            var ip = moduleParams.TryGetValue("ip", out value) && !string.IsNullOrEmpty(value) ? IPAddress.Parse(value) : IPAddress.Any;
            var port = moduleParams.TryGetValue("port", out value) && !string.IsNullOrEmpty(value)
                ? ushort.Parse(value)
                : Settings.Default.CalvanexConfigurationCalvanexServerPort;
            ServerConfiguration = ServerConfiguration ?? new DefaultServerConfiguration { IP = ip, Port = port };

            RunServer(server, ip, port);
        }

        protected virtual void RunServer(IHttpServer server, IPAddress ip, ushort port)
        {
            server.Start(ip, port);
        }

        /// <summary>
        /// A server process: it reports where it listens, or why it could not start, instead of
        /// opening a browser.
        /// </summary>
        protected override void HandleHttpServerServerStateChanged(object sender, HttpServerStateChangedEventArgs e)
        {
            if (e.State == HttpServerState.Started)
                Console.WriteLine("Calvanex is listening on http://{0}:{1}/", e.IP, e.Port);
            else if (e.State == HttpServerState.Error)
            {
                OnServerStartFailed(e);
                Environment.ExitCode = 1;
            }
        }
    }
}
