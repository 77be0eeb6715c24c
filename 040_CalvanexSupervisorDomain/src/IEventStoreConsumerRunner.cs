/*
 * Declares an asynchronous run of the event store consumer, stopped through the cancellation
 * token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Supervisor.Domain
{
    public interface IEventStoreConsumerRunner
    {
        Task RunAsync(CancellationToken cancellationToken);
    }
}
