/*
 * Abstract base for nodes: each has a Guid Id, a non-blank Name, ports and two string
 * dictionaries, Params and Settings, and equality uses Id only. GetUrl builds a node address
 * through GetHostname, which reads ProxyServerSettings from GlobalConfiguration, so
 * GlobalConfiguration.SetStorage must have been called first. UpdateWith replaces ports and
 * dictionaries from another node, and subclasses extend it with their own fields.
 */
using Calvanex.Domain.Common.Properties;
using JALNOTIX.Core;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Calvanex.Domain.Common.Nodes
{
	public abstract class Node
	{
		/// <summary>
		/// VirtualDirectoryParam is the Params key GetUrl reads for the URL path; a missing or
		/// blank value means "/".
		/// </summary>
		public const string VirtualDirectoryParam = "virtualPath";
		public const string DebugParam = "debug";
		public const string IPParam = "ip";
		public const string ApplicationModesParam = "cheat";
		public const string HostNameSetting = "HostName";
		public const string HotfixManualSetting = "HotfixManual";

		private const string HttpPrefix = "http://";
		private const string HttpsPrefix = "https://";

		private string _name;

		public Node()
		{
			Params = new Dictionary<string, string>();
			Settings = new Dictionary<string, string>();
		}

		public virtual Guid Id { get; protected set; }

		public virtual string Name
		{
			get => _name;
			protected set => _name = string.IsNullOrWhiteSpace(value)
				? throw new ArgumentException("Node name can't be empty")
				: value;
		}

		public virtual int Port { get; set; }

		public virtual int? ProxyPort { get; set; }

		public virtual Dictionary<string, string> Params { get; protected set; }

		public virtual Dictionary<string, string> Settings { get; protected set; }

		public virtual string GetUrl(string defaultHostName, bool local)
		{
			if (string.IsNullOrWhiteSpace(defaultHostName))
			{
				throw new ArgumentException("Invalid defaultHostName");
			}

			if (!Params.TryGetValue(VirtualDirectoryParam, out var path) || string.IsNullOrWhiteSpace(path))
			{
				path = "/";
			}

			var urlBuilder = new UriBuilder(GetHostname(defaultHostName, local));
			// UriBuilder gives a bare host the path "/", so trimming the trailing slash first
			// keeps only one slash at the join.
			urlBuilder.Path = urlBuilder.Path.TrimEnd('/') + path;
			return urlBuilder.ToString();
		}

		public virtual string GetUrl(bool local) => GetUrl(IPAddress.Loopback.ToString(), local);

		/// <summary>
		/// Port and ProxyPort are overwritten without comparison, so only the dictionary helpers
		/// feed the result, and as shown both return false.
		/// </summary>
		public virtual bool UpdateWith(Node nodeInfo)
		{
			Port = nodeInfo.Port;
			ProxyPort = nodeInfo.ProxyPort;

			var updatedSettings = UpdateSettings(nodeInfo);
			var updatedParams = UpdateParams(nodeInfo);

			return updatedParams || updatedSettings;
		}

		#region Overrides

		/// <summary>
		/// Matches on Id only, so nodes of different subclasses or names with the same Id are
		/// equal; NodeEqualityComparer is the stricter test.
		/// </summary>
		public override bool Equals(object obj) => Equals(this, obj as Node);

		public override int GetHashCode() => GetHashCode(this);

		#endregion

		/// <summary>
		/// Replaces rather than merges: keys missing from nodeInfo are dropped.
		/// </summary>
		protected virtual bool UpdateParams(Node nodeInfo)
		{
			Params.Clear();

			foreach (var param in nodeInfo.Params)
			{
				Params[param.Key] = param.Value;
			}

			return false;
		}

		protected virtual bool UpdateSettings(Node nodeInfo)
		{
			Settings.Clear();

			foreach (var setting in nodeInfo.Settings)
			{
				Settings[setting.Key] = setting.Value;
			}

			return false;
		}

		public virtual string DistributionLabel { get; set; }

		#region Host Resolvers

		private string GetHostname(string defaultHostName, bool local)
		{
			var proxyServerSettings = GlobalConfiguration.Get<ProxyServerSettings>();

			// Host precedence: local forces the default host with Port; otherwise a non-blank
			// HostName setting, then the proxy host with ProxyPort, then the default host with
			// Port.
			if (local || (!TryGetHostNameFromSettings(out var hostname, proxyServerSettings)
				&& !TryGetProxyHostname(out hostname, proxyServerSettings, defaultHostName)))
			{
				hostname = AppendPort(defaultHostName, Port);
			}

			hostname = AppendProtocolName(hostname,
				proxyServerSettings.UseProxyServer &&
				proxyServerSettings.UseHttps &&
				ProxyPort.HasValue);

			return hostname;
		}

		private bool TryGetProxyHostname(
			out string host,
			ProxyServerSettings proxyServerSettings,
			string defaultHostName)
		{
			host = string.Empty;

			var proxyHostname = proxyServerSettings.DefaultHostname;

			if (proxyServerSettings.UseProxyServer && ProxyPort.HasValue)
			{
				// A blank DefaultHostname falls back to the caller's default host.
				var hostName = string.IsNullOrWhiteSpace(proxyHostname) ? defaultHostName : proxyHostname;
				host = AppendPort(hostName, ProxyPort.Value);
				return true;
			}

			return false;
		}

		private bool TryGetHostNameFromSettings(
			out string host,
			ProxyServerSettings proxyServerSettings)
		{
			if (Settings.TryGetValue(HostNameSetting, out host) && !string.IsNullOrWhiteSpace(host))
			{
				// The port is added only to the proxy's own hostname (case-sensitive match) when
				// it has no trailing ":digits", e.g. "px" becomes "px:8443" while "px:80" stays as
				// is.
				if (proxyServerSettings.UseProxyServer && ProxyPort.HasValue &&
					string.Equals(host, proxyServerSettings.DefaultHostname) &&
					!(new Regex(":[0-9]*$")).IsMatch(host))
				{
					host = AppendPort(host, ProxyPort.Value);
				}

				return true;
			}

			return false;
		}

		#endregion

		#region Static Methods

		public static bool IsDefaultNodeId(Guid id) => NodesSettings.Default.DefaultNodeId.Equals(id);

		public static bool IsDefaultNodeName(string name)
			=> string.Equals(NodesSettings.Default.DefaultNodeName, name, StringComparison.OrdinalIgnoreCase);

		public static bool IsDefaultNode(Node nodeInfo) => nodeInfo is DefaultNode;

		public static bool HasActivationKey(Node nodeInfo) =>
			!string.IsNullOrWhiteSpace((nodeInfo as IActivatableNode)?.ActivationKey);

		public static bool Equals(Node left, Node right)
		{
			if (left == null && right == null)
			{
				return true;
			}

			if (left == null ^ right == null)
			{
				return false;
			}

			return object.Equals(left.Id, right.Id);
		}

		public static int GetHashCode(Node node) => node != null ? node.Id.GetHashCode() : 0;

		#endregion

		/// <summary>
		/// Writes "(default)" into a blank DistributionLabel as a side effect. Example: Name "N1"
		/// with no label returns "N1 ((default))"; the default node with label "L" returns
		/// defaultNodeName followed by " L".
		/// </summary>
		public string GetNodeName(string defaultNodeName)
		{
			if (string.IsNullOrWhiteSpace(DistributionLabel))
			{
				DistributionLabel = "(default)";
			}

			return Name == Platform.DefaultNode.Name ? defaultNodeName + " " + DistributionLabel : Name + " (" + DistributionLabel + ")";
		}

		private static string AppendProtocolName(string hostname, bool useHttps)
		{
			return CheckHttpPrefix(hostname)
				? hostname
				: (useHttps ? HttpsPrefix : HttpPrefix) + hostname;
		}

		private static string AppendPort(string hostname, int port) => hostname + ":" + port;

		private static bool CheckHttpPrefix(string hostname) =>
			hostname.StartsWith(HttpsPrefix, StringComparison.OrdinalIgnoreCase) ||
			hostname.StartsWith(HttpPrefix, StringComparison.OrdinalIgnoreCase);
	}
}
