/*
 * Settable data holder of four boolean flags and a node collection, passed to
 * IProxyServerConfigBuilder.BuildConfigFile.
 */
using System.Collections.Generic;

namespace Calvanex.ProxyServer.Contracts
{
    public class ProxyServerConfig
    {
        public bool UseHttps { get; set; }
        public bool UsePassphraseFile { get; set; }
        public bool DenyAccessApi { get; set; }
        public bool LimitingAuthenticationAttempts { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public ICollection<ProxyServerNodeConfig> Nodes { get; set; }
    }
}
