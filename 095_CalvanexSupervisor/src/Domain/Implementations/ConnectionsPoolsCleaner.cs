/*
 * Empties all Npgsql connection pools through the library's static ClearAllPools call.
 */
using Npgsql;

namespace Calvanex.Supervisor.Domain.Implementations
{
    public class ConnectionsPoolsCleaner : IConnectionsPoolsCleaner
    {
        public void ClearAllPools()
        {
            NpgsqlConnection.ClearAllPools();
        }
    }
}
