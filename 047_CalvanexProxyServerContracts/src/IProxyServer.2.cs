namespace Calvanex.ProxyServer.Contracts
{
    public interface IProxyServer
    {
        bool IsRunninig { get; }
        void Start();
        void Reload();
        void Stop(bool force = false);
    }
}
