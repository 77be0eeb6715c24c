/*
 * Plain data holders: a server config carries a collection of node settings, with no defaults or
 * validation.
 */
using System.Collections.Generic;

namespace Calvanex.ProxyServer.Contracts
{
    public class ProxyServerConfig
    {
        /// <summary>
        /// Stays null unless assigned.
        /// </summary>
        public ICollection<ProxyServerNodeConfig> Nodes { get; set; }
    }

    public class ProxyServerNodeConfig
    {
        public bool EnableUseProxy { get; set; }
        public string ProxyHostname { get; set; }
        public string Hostname { get; set; }
        public int ProxyPort { get; set; }
        public bool UseSsl { get; set; }
    }
}
