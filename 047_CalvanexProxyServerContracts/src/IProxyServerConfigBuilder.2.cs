namespace Calvanex.ProxyServer.Contracts
{
    public interface IProxyServerConfigBuilder
    {
        string ConfigFilePath { get; }
        void BuildConfigFile(ProxyServerConfig psConfig);
    }
}
