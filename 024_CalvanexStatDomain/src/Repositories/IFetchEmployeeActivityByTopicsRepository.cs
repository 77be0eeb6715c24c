/*
 * Contract for fetching topic-activity view rows that match an EmployeeActivityFilter, with
 * cancellation.
 */
using Calvanex.Stat.Domain.Dtos;

namespace Calvanex.Stat.Domain.Repositories;

public interface IFetchEmployeeActivityByTopicsRepository {

    Task<ICollection<EmployeeActivityByTopicsView>> FetchAsync(EmployeeActivityFilter filter, CancellationToken cancellationToken);
}
