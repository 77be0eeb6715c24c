/*
 * Turns the stored nodes and the global ProxyServerSettings into a ProxyServerConfig and passes it
 * to the config builder. It also sequences that with stopping and starting the proxy server. When
 * the proxy is enabled, a running server is stopped before the config is rewritten and then
 * started again. When it is disabled, a running server is stopped and the config regenerated, and
 * if the server is not running nothing happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.ProxyServer.Contracts;

namespace Calvanex.ProxyServer.Nginx
{
	public class ProxyServerManager : IProxyServerManager
	{
		private readonly INodesRepository _nodesRepository;
		private readonly IProxyServerConfigBuilder _configFileBuilder;
		private const string HostNameSetting = "HostName";

		public ProxyServerManager(IProxyServer proxyServer, IProxyServerConfigBuilder configFileBuilder, INodesRepository nodesRepository)
		{
			if (nodesRepository == null)
				throw new ArgumentNullException(nameof(nodesRepository));
			if (proxyServer == null)
				throw new ArgumentNullException(nameof(proxyServer));
			if (configFileBuilder == null)
				throw new ArgumentNullException(nameof(configFileBuilder));
			this.ProxyServer = proxyServer;
			_configFileBuilder = configFileBuilder;
			_nodesRepository = nodesRepository;
		}

		public IProxyServer ProxyServer { get; }

		public void ApplyProxyServerConfig()
		{
			// In every branch the config is written only after any Stop, never while the server is
			// still running.
			var config = GlobalConfiguration.Get<ProxyServerSettings>();
			
			if (config.UseProxyServer) 
			{
				if (ProxyServer.IsRunninig)
				{
					ProxyServer.Stop();
					ApplyConfig();
					ProxyServer.Start();
				}
				else
				{
					ApplyConfig();
					ProxyServer.Start();
				}
			}
			else 
			{
				if (ProxyServer.IsRunninig)
				{
					ProxyServer.Stop();
					ApplyConfig();
				}
			}
		}

		public void ApplyConfig()
		{
			var psConfig = FormConfig();
			_configFileBuilder.BuildConfigFile(psConfig);
		}

		private ProxyServerConfig FormConfig()
		{
			var nodes = new List<ProxyServerNodeConfig>();
			var globalConfig = GlobalConfiguration.Get<ProxyServerSettings>();

			// A node is kept only if ShouldStart passes and it has either an explicit proxy port
			// or a HostName setting.
			var clientNodes = _nodesRepository
					.GetAll()
					.AsEnumerable()
					.Where(n => ShouldStart(n) && (n.ProxyPort.HasValue || n.Settings.ContainsKey(HostNameSetting)));
			
			foreach (var node in clientNodes)
			{
				var nodeUrl = node.GetUrl(true);
				var address = new Uri(node.GetUrl(false));

				var nodeConfig = new ProxyServerNodeConfig
				{
					ProxyHostname = address.Host,
					ProxyPort = address.Port,
					Hostname = nodeUrl.Replace("https", "http")
				};
				nodes.Add(nodeConfig);
			}

			return new ProxyServerConfig
			{
				Nodes = nodes,
				UseHttps = globalConfig.UseHttps,
				UsePassphraseFile = globalConfig.UsePassphraseFile,
				DenyAccessApi = globalConfig.DenyAccessApi,
				LimitingAuthenticationAttempts = globalConfig.LimitingAuthenticationAttempts
			};
		}

		private static bool ShouldStart(Node node)
		{
			// Non-local nodes always pass, while a local node needs to be the default node or have
			// an activation key.
			return !(node is LocalNode ln) || Node.IsDefaultNode(ln) || Node.HasActivationKey(ln);
		}
	}
}
