/*
 * Applies a stored event, given its type and raw string payload, asynchronously and with
 * cancellation.
 */
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Supervisor.Domain.Entities;

namespace Calvanex.Supervisor.Messaging
{
    public interface IEventStoreReducer
    {
        Task ReduceAsync(EventType type, string payload, CancellationToken cancellationToken);
    }
}
