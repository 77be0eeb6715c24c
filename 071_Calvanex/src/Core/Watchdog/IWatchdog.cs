/*
 * Contract for registering named nodes with ports and running watch passes.
 */
namespace Calvanex.Core.Watchdog
{
    public interface IWatchdog
    {
        void Register(string name, int port);
        void Unregister(string name);
        bool IsRegistered(string name);
        WatchResult Watch();
    }
}
