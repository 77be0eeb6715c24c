/*
 * Like the plain course-activity fetch, but takes an EmployeeActivityByCoursesWithIntervalFilter
 * and returns the same view rows.
 */
using Calvanex.Stat.Domain.Dtos;

namespace Calvanex.Stat.Domain.Repositories;

public interface IFetchEmployeeActivityByCoursesWithIntervalRepository {

    Task<ICollection<EmployeeActivityByCoursesView>> FetchAsync(EmployeeActivityByCoursesWithIntervalFilter filter, CancellationToken cancellationToken);
}
