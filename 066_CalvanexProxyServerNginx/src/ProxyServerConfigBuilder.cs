/*
 * Generates the nginx config file from a base template plus one server block per node, built from
 * a node template. Placeholders are filled by plain string replacement. Each feature flag turns
 * its placeholder into an empty string to keep a template line active, or into "#" to comment it
 * out. Blocks are spliced in at the "# </servers>" marker, and the marker is carried forward so
 * later nodes follow earlier ones. A named system event lets only one build at a time read the
 * templates and write the file.
 */
using System.IO;
using System.Text;
using System.Threading;
using Calvanex.Core;
using Calvanex.ProxyServer.Contracts;

namespace Calvanex.ProxyServer.Nginx
{
	public class ProxyServerConfigBuilder : IProxyServerConfigBuilder
	{
		private const string ProxyPortPlaceholder = "{proxy_port}";
		private const string ProxyHostnamePlaceholder = "{proxy_hostname}";
		private const string NodeHostnamePlaceholder = "{node_hostname}";
		private const string SubServicePlaceholder = "{sub_hostname}";
		private const string SharpCommentPlaceholder = "{sharp_comment}";
		private const string SharpCommentForPassphrasePlaceholder = "{sharp_comment_for_passphrase}";
		private const string SharpCommentForApiPlaceholder = "{sharp_comment_for_api}";
		private const string SharpCommentForAuthLimitPlaceholder = "{sharp_comment_for_auth_limit}";
		private const string LogsFolderPlaceholder = "{logs_folder}";
		private const string ServerCloseTag = "# </servers>";
		private const string ListenSslPostfix = " ssl";
		/// <summary>
		/// Created signalled and auto-reset, so the first WaitOne passes and resets it, and Set in
		/// the finally lets the next waiter in. Because it is named, other processes opening the
		/// same name share the lock.
		/// </summary>
		private static readonly EventWaitHandle WaitHandle = new EventWaitHandle(true, EventResetMode.AutoReset, "OKS-NGINX-CONFIG-LOCK");
		public string ConfigFilePath { get; }
		public string ConfigTemplateFilePath { get; }
		public string NodeConfigTemplateFilePath { get; }
		public string NginxLogsFolderPath { get; }

		public ProxyServerConfigBuilder(string configFilePath, string configTemplateFilePath, string nodeConfigTemplateFilePath,
			string nginxLogsFolderPath)
		{
			ConfigFilePath = configFilePath;
			ConfigTemplateFilePath = configTemplateFilePath;
			NodeConfigTemplateFilePath = nodeConfigTemplateFilePath;
			NginxLogsFolderPath = nginxLogsFolderPath;
		}

		public void BuildConfigFile(ProxyServerConfig psConfig)
		{
			WaitHandle.WaitOne();
			try
			{
				var baseConfig = new StringBuilder(File.ReadAllText(ConfigTemplateFilePath));
				var nodeTemplateConfig = File.ReadAllText(NodeConfigTemplateFilePath);

				// nginx paths use forward slashes, so "C:\nginx\logs" becomes "C:/nginx/logs".
				baseConfig = baseConfig.Replace(LogsFolderPlaceholder, NginxLogsFolderPath.Replace('\\', '/'));

				// With no nodes, the marker is left in the file untouched.
				foreach (var node in psConfig.Nodes)
				{
					var nodeConfig = new StringBuilder(nodeTemplateConfig);
					// For example, port 8080 with UseHttps gives "8080 ssl", and without it just
					// "8080".
					var listenPort = string.Format("{0}{1}", node.ProxyPort, psConfig.UseHttps ? ListenSslPostfix : string.Empty);

					// StringBuilder.Replace edits this same builder and returns it, so the chain
					// works on a single buffer.
					nodeConfig = nodeConfig.AppendLine()
										.Replace(ProxyPortPlaceholder, listenPort)
										.Replace(ProxyHostnamePlaceholder, node.ProxyHostname)
										.Replace(NodeHostnamePlaceholder, node.Hostname.TrimEnd('/'))
										.Replace(LogsFolderPlaceholder, NginxLogsFolderPath.Replace('\\', '/'))
										.Replace(SubServicePlaceholder, CalvanexPaths.CalvanexCoursesStartUpdateViaZipArchiveProxy)
										.AppendLine(ServerCloseTag)
										.Replace(SharpCommentPlaceholder, psConfig.UseHttps ? string.Empty : "#")
										.Replace(SharpCommentForPassphrasePlaceholder, psConfig.UsePassphraseFile ? string.Empty : "#")
										.Replace(SharpCommentForApiPlaceholder, psConfig.DenyAccessApi ? string.Empty : "#")
										.Replace(SharpCommentForAuthLimitPlaceholder, psConfig.LimitingAuthenticationAttempts ? string.Empty : "#");

					// This replaces every marker in the base with the block, which ends with the
					// marker again. With two nodes, "A # </servers>" becomes "A block1 #
					// </servers>" and then "A block1 block2 # </servers>".
					baseConfig = baseConfig.Replace(ServerCloseTag, nodeConfig.ToString());
				}

				File.WriteAllText(ConfigFilePath, baseConfig.ToString());
			}
			finally
			{
				WaitHandle.Set();
			}
		}
	}
}
