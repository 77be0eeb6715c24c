/*
 * Declares starting, stopping and restarting the proxy server process.
 */
namespace Calvanex.Supervisor.Shared.ProcessManagement
{
    public interface INginxLifecycleManager
    {
        void Start();
        void Stop();
        void Restart();
    }
}
