/*
 * Runs two update steps' config change against files under the installation's default paths and
 * compares the results with expected text. The first step rewrites both nginx templates in place.
 * The second copies an nginx folder from the installation root and leaves the existing certificate
 * file's content as it was. Both policies get null for the constructor argument and for the
 * module, so the tests expect them to work from the paths alone.
 */
using System;
using System.IO;
using Calvanex.Core;
using Calvanex.Core.Update;
using Xunit;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// The 5.5.0 -> 5.5.1 step's config change as the update runs it (ModifyConfigApplicationSettings
    /// of the loaded module): the installation's nginx templates rewritten in place.
    /// </summary>
    public class NginxPolicyTests
    {
        /// <summary>
        /// The starting http template has the include line before access_log.
        /// </summary>
        private const string HttpTemplate =
            "worker_processes 1;\n" +
            "http {\n" +
            "\tinclude mime.types;\n" +
            "\taccess_log  \"{logs_folder}/access.log\";\n" +
            "}\n";

        private const string NodeTemplate =
            "server {\n" +
            "\tlocation ~* /api-exam/([\\w\\W]+) {\n" +
            "\t\tproxy_pass {node_hostname};\n" +
            "\t}\n" +
            "\n" +
            "\tlocation ~* /!/scorms.ecp/(\\d+)/*.*?/((.*/)?(.*\\.(mp4|flv|mp3|wav|ogg|swf|bin)))$ {\n" +
            "\t\troot video;\n" +
            "\t}\n" +
            "\n" +
            "\tlocation / {\n" +
            "\t\tproxy_pass {node_hostname};\n" +
            "\t}\n" +
            "}\n";

        /// <summary>
        /// After the step, the access_log line moves above the include line, and nothing else
        /// changes.
        /// </summary>
        private const string HttpTemplate551 =
            "worker_processes 1;\n" +
            "http {\n" +
            "\taccess_log  \"{logs_folder}/access.log\";\n" +
            "\tinclude mime.types;\n" +
            "}\n";

        /// <summary>
        /// After the step, three changes are expected. An api location returns 403, with a
        /// placeholder at the start of each of its lines. The video location moves after location /
        /// and gains an outer group, so $1 captures the whole path after the prefix. That location
        /// also gains proxying, try_files over the captured parts with a fallback, an error log,
        /// and flv and mp4 handling.
        /// </summary>
        private const string NodeTemplate551 =
            "server {\n" +
            "\tlocation ~* /api-exam/([\\w\\W]+) {\n" +
            "\t\tproxy_pass {node_hostname};\n" +
            "\t}\n" +
            "\n" +
            "\t{sharp_comment_for_api}location /api/ {\n" +
            "\t\t{sharp_comment_for_api}return 403;\n" +
            "\t{sharp_comment_for_api}}\n" +
            "\n" +
            "\tlocation / {\n" +
            "\t\tproxy_pass {node_hostname};\n" +
            "\t}\n" +
            "\n" +
            "\tlocation ~* /!/scorms.ecp/((\\d+)/*.*?/((.*/)?(.*\\.(mp4|flv|mp3|wav|ogg|swf|bin))))$ {\n" +
            "\t\troot video;\n" +
            "\t\tproxy_pass {node_hostname};\n" +
            "\t\tproxy_set_header X-Calvanex-Local-Proxy-IP $server_addr;\n" +
            "\t\ttry_files /$1 /$2/$3 /$2/$5 @fallback;\n" +
            "\t\terror_log  \"{logs_folder}/error.log\"  error;\n" +
            "\t\tflv;\n" +
            "\t\tmp4;\n" +
            "\t\tmp4_buffer_size       64k;\n" +
            "\t\tmp4_max_buffer_size   128k;\n" +
            "\t}\n" +
            "}\n";

        /// <summary>
        /// Files are written with the platform line break and read back as \n, so one expected
        /// string serves every platform.
        /// </summary>
        private static string Read(string path)
        {
            return File.ReadAllText(path).Replace(Environment.NewLine, "\n");
        }

        [Fact]
        public void Policy_5_5_0_To_5_5_1_MovesTheAccessLog_AndAddsTheApiAndVideoBlocks()
        {
            Installation.Ensure();
            var paths = CalvanexPaths.Default;
            Directory.CreateDirectory(Path.GetDirectoryName(paths.NginxConfTemplate));
            File.WriteAllText(paths.NginxConfTemplate, HttpTemplate.Replace("\n", Environment.NewLine));
            File.WriteAllText(paths.NginxNodeConfTemplate, NodeTemplate.Replace("\n", Environment.NewLine));

            IUpdatePolicy policy = new Calvanex.UpdatePolicies.From_5_5_0_To_5_5_1.Policy(null);
            policy.ModifyConfigApplicationSettings(null);

            Assert.Equal(HttpTemplate551, Read(paths.NginxConfTemplate));
            Assert.Equal(NodeTemplate551, Read(paths.NginxNodeConfTemplate));
        }

        [Fact]
        public void Policy_5_2_3_To_5_2_4_CopiesTheNginxFolders_AndKeepsTheInstallationsCertificate()
        {
            Installation.Ensure();
            var paths = CalvanexPaths.Default;
            // The source nginx folder in the installation root holds only conf/mime.types.
            var source = Path.Combine(Installation.Root, "nginx");
            Directory.CreateDirectory(Path.Combine(source, "conf"));
            File.WriteAllText(Path.Combine(source, "conf", "mime.types"), "types {}");
            Directory.CreateDirectory(paths.NginxConfCertCatalogue);
            File.WriteAllText(paths.SslCertFile, "certificate");

            IUpdatePolicy policy = new Calvanex.UpdatePolicies.From_5_2_3_To_5_2_4.Policy(null);
            policy.ModifyConfigApplicationSettings(null);
            // The source is removed before checking, so the mime.types read next can only be the
            // copy.
            Directory.Delete(source, true);

            Assert.Equal("types {}", File.ReadAllText(Path.Combine(paths.Nginx, "conf", "mime.types")));
            // The certificate written before the step must still hold its original text.
            Assert.Equal("certificate", File.ReadAllText(paths.SslCertFile));
        }
    }
}
