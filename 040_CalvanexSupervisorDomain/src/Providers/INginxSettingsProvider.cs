using System.Threading.Tasks;

namespace Calvanex.Supervisor.Domain.Providers
{
    public interface INginxSettingsProvider
    {
        /// <summary>
        /// Whether the nodes are served through the proxy server (nginx).
        /// </summary>
        Task<bool> UseProxyAsync();
    }
}
