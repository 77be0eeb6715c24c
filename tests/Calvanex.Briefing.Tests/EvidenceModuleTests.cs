/*
 * Puts the test assembly's DLLs and a Web.config that registers the evidence HTTP module into a
 * module folder under the installation root. It serves that folder with the platform's in-process
 * server on a free loopback port. A normal request must return the photo from the evidences folder
 * as image/jpeg. A raw request whose path climbs out with "../" must get an HTTP response that
 * does not contain the file beside that folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using JALNOTIX.Core.Web.Hosting;
using JALNOTIX.Core.Web.Hosting.PHttp;
using Xunit;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// The /!/evidence module (workers' evidence photos) registered in a module's Web.config as the
    /// program's Web.config registers it, served by the platform's in-process ASP.NET server on
    /// 127.0.0.1; the photos are read from the installation's evidences folder.
    /// </summary>
    public class EvidenceModuleTests
    {
        /// <summary>
        /// Registers the module by type and assembly name, so an assembly named Calvanex must be
        /// among the copied DLLs.
        /// </summary>
        private const string WebConfig = @"<?xml version=""1.0""?>
<configuration>
  <system.web>
    <httpModules>
      <add name=""Evidence"" type=""Calvanex.Briefing.Web.EvidenceProviderModule, Calvanex"" />
    </httpModules>
  </system.web>
</configuration>";

        [Fact]
        public void Evidence_ServesThePhotoOfTheEvidencesFolder_AndNothingOutsideIt()
        {
            Installation.Ensure();
            var app = Path.Combine(Installation.Root, "modules", "BriefingWeb");
            var bin = Path.Combine(app, "bin");
            Directory.CreateDirectory(bin);
            // Copies every DLL next to the test assembly into the app's bin, overwriting older
            // copies, so the hosted app can load the module type.
            foreach (var dll in Directory.GetFiles(Path.GetDirectoryName(typeof(EvidenceModuleTests).Assembly.Location), "*.dll"))
                File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)), true);
            File.WriteAllText(Path.Combine(app, "Web.config"), WebConfig);
            Directory.CreateDirectory(Path.Combine(Installation.Root, "evidences"));
            File.WriteAllText(Path.Combine(Installation.Root, "evidences", "worker-1.jpg"), "photo of worker 1");
            // A file in the root, one level above evidences, that a "../" path would reach.
            File.WriteAllText(Path.Combine(Installation.Root, "secret.txt"), "not evidence");
            var port = FreePort();

            IHttpServerFactory factory = new PHttpServerFactory();
            // The virtual path matches the folder prepared above under the root's modules folder.
            var server = factory.CreateServer("/modules/BriefingWeb");
            // Start reports failure by returning false, which fails the test before the try block.
            Assert.True(server.Start(IPAddress.Loopback, port));
            try
            {
                using (var client = new WebClient())
                {
                    Assert.Equal("photo of worker 1", client.DownloadString("http://127.0.0.1:" + port + "/!/evidence/worker-1.jpg"));
                    Assert.Equal("image/jpeg", client.ResponseHeaders[HttpResponseHeader.ContentType]);
                }
                // A path that leaves the evidences folder, sent as is: the file is not given out.
                var outside = RawGet(port, "/!/evidence/../secret.txt");
                // Any status is accepted, as long as a response comes back without the file's
                // text.
                Assert.StartsWith("HTTP/1.1 ", outside);
                Assert.DoesNotContain("not evidence", outside);
            }
            finally
            {
                server.Stop();
            }
        }

        /// <summary>
        /// Sends the path exactly as given. "Connection: close" makes the server end the
        /// connection, so ReadToEnd returns the whole response, headers included.
        /// </summary>
        private static string RawGet(int port, string rawPath)
        {
            using (var tcp = new TcpClient("127.0.0.1", port))
            using (var stream = tcp.GetStream())
            {
                var request = Encoding.ASCII.GetBytes("GET " + rawPath + " HTTP/1.1\r\nHost: 127.0.0.1\r\nConnection: close\r\n\r\n");
                stream.Write(request, 0, request.Length);
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Binding to port 0 lets the system choose a free port. The port is read and the listener
        /// stopped so the server can bind it.
        /// </summary>
        private static ushort FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return (ushort)port;
        }
    }
}
