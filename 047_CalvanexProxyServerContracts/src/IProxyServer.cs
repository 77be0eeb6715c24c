/*
 * Declares the contract for starting, reloading and stopping a proxy server.
 */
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
