/*
 * A contract for asynchronously reducing one event, given by its EventType and a string payload,
 * with cancellation.
 */
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Messaging;

public interface IEventStoreReducer
{
    Task ReduceAsync(EventType type, string payload, CancellationToken cancellationToken);
}
