using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain.Repositories;

/// <summary>
/// Outgoing events of this service, waiting to be produced to the event store.
/// </summary>
public interface IEventRepository
{
    Task<long> FetchMaxSequenceAsync();
    Task<List<Event>> FetchAsync(int take, CancellationToken cancellationToken);
    Task AddAsync(Event entity, CancellationToken cancellationToken);
    Task DeleteAsync(Event entity, CancellationToken cancellationToken);
}
