using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using JALNOTIX.Core.Web;
using JALNOTIX.Core.Web.Hosting;
using JALNOTIX.Core.Web.Hosting.PHttp;
using Xunit;

namespace JALNOTIX.Core.Tests
{
    /// <summary>
    /// The in-process server as the ASP.NET runner uses it: an application folder under the
    /// installation root (its bin/ holding the platform's assemblies), served on 127.0.0.1.
    /// </summary>
    public class HttpServerTests
    {
        [Fact]
        public void Server_ServesTheApplicationFolderThroughAspNet_UntilStopped()
        {
            Installation.Ensure();
            var app = Path.Combine(Installation.Root, "modules", "WebApp");
            var bin = Path.Combine(app, "bin");
            Directory.CreateDirectory(bin);
            foreach (var dll in Directory.GetFiles(Path.GetDirectoryName(typeof(PHttpServer).Assembly.Location), "*.dll"))
                File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)), true);
            File.WriteAllText(Path.Combine(app, "hello.txt"), "hello from the module");
            var port = FreePort();
            var states = new System.Collections.Generic.List<HttpServerState>();

            IHttpServerFactory factory = new PHttpServerFactory();
            var server = factory.CreateServer("/modules/WebApp");
            server.ServerStateChanged += (s, e) => states.Add(e.State);
            Assert.True(server.Start(IPAddress.Loopback, port));
            try
            {
                using (var client = new WebClient())
                    Assert.Equal("hello from the module", client.DownloadString("http://127.0.0.1:" + port + "/hello.txt"));
                var missing = Assert.Throws<WebException>(() => new WebClient().DownloadString("http://127.0.0.1:" + port + "/missing.txt"));
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)missing.Response).StatusCode);
            }
            finally
            {
                server.Stop();
            }
            Assert.Equal(new[] { HttpServerState.Started, HttpServerState.Stopped }, states.ToArray());
            Assert.False(server.IsRunning);
        }

        private static ushort FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return (ushort)port;
        }

        [Fact]
        public void Runner_WithPortRetrying_TriesAsManyOtherPortsAsConfigured_ThenReportsTheFailure()
        {
            var runner = new RecordingRunner { AutoTryPort = true, AutoTryAttempts = 2, ServerConfiguration = new DefaultServerConfiguration { IP = IPAddress.Loopback, Port = 9000 } };
            var server = new BusyServer(runner);
            server.Start(IPAddress.Loopback, 9000);
            Assert.Equal(new ushort[] { 9000, 9001, 9002 }, server.Ports.ToArray());
            Assert.Equal(1, runner.Failures);
        }

        [Fact]
        public void Runner_WithoutPortRetrying_ReportsABusyPort()
        {
            var runner = new RecordingRunner { ServerConfiguration = new DefaultServerConfiguration { IP = IPAddress.Loopback, Port = 9000 } };
            var server = new BusyServer(runner);
            server.Start(IPAddress.Loopback, 9000);
            Assert.Equal(new ushort[] { 9000 }, server.Ports.ToArray());
            Assert.Equal(1, runner.Failures);
        }

        private class RecordingRunner : AspNetModuleRunner
        {
            public int Failures;
            public void Handle(object sender, HttpServerStateChangedEventArgs e) { HandleHttpServerServerStateChanged(sender, e); }
            protected override void OnServerStartFailed(HttpServerStateChangedEventArgs e) { Failures++; }
        }

        /// <summary>Every port is taken: each start reports an error, as PHttpServer does.</summary>
        private class BusyServer : IHttpServer
        {
            private readonly RecordingRunner _runner;
            public readonly System.Collections.Generic.List<ushort> Ports = new System.Collections.Generic.List<ushort>();
            public BusyServer(RecordingRunner runner) { _runner = runner; }
            public bool IsRunning { get { return false; } }
            public bool Start(IPAddress ip, ushort port)
            {
                Ports.Add(port);
                _runner.Handle(this, new HttpServerStateChangedEventArgs(HttpServerState.Error, ip, port, new SocketException((int)SocketError.AddressAlreadyInUse)));
                return false;
            }
            public void Stop() { }
            public void Dispose() { }
            public event EventHandler<HttpServerStateChangedEventArgs> ServerStateChanged { add { } remove { } }
            public event EventHandler<HttpServerStateChangedEventArgs> ServerStateChangedAsync { add { } remove { } }
        }
    }
}
