/*
 * Declares a single call that clears the connection pools.
 */
namespace Calvanex.Supervisor.Domain
{
    public interface IConnectionsPoolsCleaner
    {
        void ClearAllPools();
    }
}
