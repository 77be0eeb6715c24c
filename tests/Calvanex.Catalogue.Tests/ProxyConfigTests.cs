/*
 * Writes an nginx configuration through ProxyServerConfigBuilder into a new temp folder, checks
 * its text and has the nginx binary validate it. Build takes the main and per-node templates from
 * an nginx folder beside the test assembly. NginxTest runs nginx -t with the temp folder as its
 * prefix. Dispose deletes the folder and everything in it.
 */
using System;
using System.Diagnostics;
using System.IO;
using Calvanex.ProxyServer.Contracts;
using Calvanex.ProxyServer.Nginx;
using Xunit;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// The proxy's configuration as ProxyServerConfigBuilder writes it from the shipped templates:
    /// one server block a node, the settings' switches, and a file nginx accepts (nginx -t).
    /// </summary>
    public class ProxyConfigTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "proxy-" + Guid.NewGuid().ToString("N"));

        public ProxyConfigTests()
        {
            // The logs folder must exist before the builder runs, since it is passed the folder
            // and nginx's -e startup log points into it.
            Directory.CreateDirectory(Path.Combine(_folder, "logs"));
        }

        private string Build(ProxyServerConfig config)
        {
            var templates = Path.Combine(Path.GetDirectoryName(typeof(ProxyConfigTests).Assembly.Location), "nginx");
            var file = Path.Combine(_folder, "nginx.conf");
            new ProxyServerConfigBuilder(file, Path.Combine(templates, "nginx-template.conf"), Path.Combine(templates, "nginx-node-template.conf"), Path.Combine(_folder, "logs"))
                .BuildConfigFile(config);
            return file;
        }

        private int NginxTest(string file)
        {
            // -p makes the temp folder the prefix for relative paths, -c names the file to check,
            // and -q keeps only errors on stderr. The nginx binary must be on the PATH.
            var info = new ProcessStartInfo("nginx", "-t -q -p \"" + _folder + "\" -e \"" + Path.Combine(_folder, "logs", "startup.log") + "\" -c \"" + file + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            using (var process = Process.Start(info))
            {
                // Stderr is read to the end before WaitForExit, so a full pipe cannot leave nginx
                // blocked while the test waits on it.
                var errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // On failure the assertion message is nginx's own error text.
                Assert.True(process.ExitCode == 0, errors);
                return process.ExitCode;
            }
        }

        [Fact]
        public void Config_HasAServerBlockANode_AndNginxAcceptsIt()
        {
            var file = Build(new ProxyServerConfig
            {
                DenyAccessApi = true,
                Nodes = new[]
                {
                    new ProxyServerNodeConfig { ProxyHostname = "first.local", Hostname = "http://127.0.0.1:9001/", ProxyPort = 18080 },
                    new ProxyServerNodeConfig { ProxyHostname = "second.local", Hostname = "http://127.0.0.1:9002", ProxyPort = 18081 },
                }
            });

            var text = File.ReadAllText(file);
            Assert.Contains("listen       18080;", text);
            Assert.Contains("server_name  second.local;", text);
            // The first node's Hostname ends with a slash, and proxy_pass comes out without it.
            Assert.Contains("proxy_pass http://127.0.0.1:9001;", text);
            Assert.Contains("\tlocation /api/ {", text);
            // With DenyAccessApi on, the /api/ location is written active. The admin auth location
            // and the SSL certificate line stay commented out, as nothing in this config asks for
            // them.
            Assert.Contains("#location /Auth/Admin {", text);
            Assert.Contains("#ssl_certificate ", text);
            // No {name} placeholder of the templates may be left unreplaced.
            Assert.DoesNotMatch(@"\{[a-z_]+\}", text);
            Assert.Equal(0, NginxTest(file));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }
    }
}
