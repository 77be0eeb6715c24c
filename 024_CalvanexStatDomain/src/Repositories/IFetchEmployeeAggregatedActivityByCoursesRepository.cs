/*
 * Contract for fetching aggregated course-activity view rows that match an EmployeeActivityFilter.
 */
using Calvanex.Stat.Domain.Dtos;

namespace Calvanex.Stat.Domain.Repositories;

public interface IFetchEmployeeAggregatedActivityByCoursesRepository {

    Task<ICollection<EmployeeAggregatedActivityByCoursesView>> FetchAsync(EmployeeActivityFilter filter, CancellationToken cancellationToken);
}
