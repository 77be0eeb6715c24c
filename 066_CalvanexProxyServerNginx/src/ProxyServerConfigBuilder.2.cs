/*
 * Builds the nginx configuration file from a main template and a per-node template. For each node,
 * the node template is filled with that node's port, optional server_name, upstream host and SSL
 * switch. The result is spliced in where the "# </servers>" marker sits in the main text, and the
 * finished text overwrites the config file. A named system-wide event makes concurrent builds,
 * even from other processes, run one at a time.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Calvanex.ProxyServer.Contracts;

namespace Calvanex.ProxyServer.Nginx
{
    public class ProxyServerConfigBuilder : IProxyServerConfigBuilder
    {
        /// <summary>
        /// A named event shared across processes. It starts signalled and resets automatically, so
        /// it works as a lock: WaitOne lets exactly one caller through and Set lets in the next.
        /// </summary>
        private static readonly EventWaitHandle WaitHandle;

        private const string ProxyPortPlaceholder = "{proxy_port}";
        /// <summary>
        /// The whole placeholder, including its semicolon, is swapped for a complete "server_name
        /// host;" directive or removed, so a node without a hostname leaves no directive.
        /// </summary>
        private const string ProxyHostnamePlaceholder = "{server_name;}";
        private const string NodeHostnamePlaceholder = "{node_hostname}";
        private const string SharpCommentPlaceholder = "{sharp_comment}";
        /// <summary>
        /// The main template must contain this marker, since node blocks are inserted only where it
        /// appears.
        /// </summary>
        private const string ServerCloseTag = "# </servers>";
        private const string ListenSslPostfix = " ssl";

        public string ConfigFilePath { get; }
        public string ConfigTemplateFilePath { get; }
        public string NodeConfigTemplateFilePath { get; }

        static ProxyServerConfigBuilder()
        {
            WaitHandle = new EventWaitHandle(true, EventResetMode.AutoReset, "BRIEFING-NGINX-CONFIG-LOCK");
        }

        public ProxyServerConfigBuilder(string configFilePath, string configTemplateFilePath, string nodeConfigTemplateFilePath)
        {
            ConfigFilePath = configFilePath;
            ConfigTemplateFilePath = configTemplateFilePath;
            NodeConfigTemplateFilePath = nodeConfigTemplateFilePath;
        }

        public void BuildConfigFile(ProxyServerConfig psConfig)
        {
            WaitHandle.WaitOne();

            try
            {
                var config = new StringBuilder(File.ReadAllText(ConfigTemplateFilePath));
                var nodeTemplateConfig = File.ReadAllText(NodeConfigTemplateFilePath);

                foreach (var nodeConfig in psConfig.Nodes)
                {
                    var str = new StringBuilder(nodeTemplateConfig);

                    var proxyHostname = !String.IsNullOrEmpty(nodeConfig.ProxyHostname)
                        ? "server_name " + nodeConfig.ProxyHostname + ";"
                        : String.Empty;

                    // For example, port 443 with SSL gives "443 ssl", and port 80 without SSL
                    // gives "80".
                    var proxyPort = $"{nodeConfig.ProxyPort}{(nodeConfig.UseSsl ? ListenSslPostfix : String.Empty)}";
                    
                    // Each node block ends with a fresh copy of the close marker. When the block
                    // replaces the marker, the marker moves to the end of the block, so the next
                    // node's block is inserted after this one.
                    str.AppendLine()
                        .Replace(ProxyPortPlaceholder, proxyPort)
                        .Replace(ProxyHostnamePlaceholder, proxyHostname)
                        .Replace(NodeHostnamePlaceholder, nodeConfig.Hostname.TrimEnd('/'))
                        .AppendLine(ServerCloseTag);

                    // Lines prefixed with the comment placeholder in the node template are enabled
                    // for SSL nodes and commented out with "#" for others.
                    if (nodeConfig.UseSsl)
                    {
                        str.Replace(SharpCommentPlaceholder, String.Empty);
                    }
                    else
                    {
                        str.Replace(SharpCommentPlaceholder, "#");
                    }

                    config = config.Replace(ServerCloseTag, str.ToString());
                }

                File.WriteAllText(ConfigFilePath, config.ToString());
            }
            finally
            {
                // Released in finally so a failed read or write does not leave other builders
                // waiting forever.
                WaitHandle.Set();    
            }
        }
    }
}
