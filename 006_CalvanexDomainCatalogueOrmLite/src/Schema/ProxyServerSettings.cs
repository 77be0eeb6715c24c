/*
 * Redeclares six base settings as plain auto-properties, so their values live in this class's own
 * backing fields; no mapping attributes are attached.
 */
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	public class ProxyServerSettings : Domain.Common.Nodes.ProxyServerSettings
	{
		public override bool UseProxyServer { get; set; }
		public override string DefaultHostname { get; set; }
		public override bool UseHttps { get; set; }
		public override bool UsePassphraseFile { get; set; }
		public override bool DenyAccessApi { get; set; }
		public override bool LimitingAuthenticationAttempts { get; set; }
	}
}
