namespace Calvanex.ProxyServer.Contracts
{
    public interface IProxyServerManager
    {
        IProxyServer ProxyServer { get; }
        void ApplyProxyServerConfig();
        void ApplyConfig();
    }
}
