using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain.Repositories;

/// <summary>
/// Consumed events whose reduction failed.
/// </summary>
public interface IUnhandledEventRepository
{
    Task AddAsync(UnhandledEvent entity, CancellationToken cancellationToken);
}
