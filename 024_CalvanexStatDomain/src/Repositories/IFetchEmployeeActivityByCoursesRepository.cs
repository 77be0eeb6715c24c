/*
 * Contract for fetching course-activity view rows that match an EmployeeActivityFilter,
 * asynchronously and cancellably.
 */
using Calvanex.Stat.Domain.Dtos;

namespace Calvanex.Stat.Domain.Repositories;

public interface IFetchEmployeeActivityByCoursesRepository {

    Task<ICollection<EmployeeActivityByCoursesView>> FetchAsync(EmployeeActivityFilter filter, CancellationToken cancellationToken);
}
