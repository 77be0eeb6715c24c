/*
 * Declares a manager exposing an IProxyServer and two parameterless apply operations.
 */
namespace Calvanex.ProxyServer.Contracts
{
    public interface IProxyServerManager
    {
        IProxyServer ProxyServer { get; }

        void ApplyProxyServerConfig();
        void ApplyConfig();
    }
}
