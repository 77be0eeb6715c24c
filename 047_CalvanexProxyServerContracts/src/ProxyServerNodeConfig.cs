/*
 * Settable data holder for one node: two host names and a proxy port.
 */
namespace Calvanex.ProxyServer.Contracts
{
    public class ProxyServerNodeConfig
    {
        public string ProxyHostname { get; set; }
        public string Hostname { get; set; }
        public int ProxyPort { get; set; }
    }
}
