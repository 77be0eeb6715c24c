/*
 * Declares a builder that takes a ProxyServerConfig and exposes a ConfigFilePath string.
 */
namespace Calvanex.ProxyServer.Contracts
{
    public interface IProxyServerConfigBuilder
    {
        string ConfigFilePath { get; }

        void BuildConfigFile(ProxyServerConfig psConfig);
    }
}
