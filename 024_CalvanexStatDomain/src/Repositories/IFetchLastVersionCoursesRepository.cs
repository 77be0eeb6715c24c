/*
 * Contract for fetching the last-version material views, and it takes no filter.
 */
using Calvanex.Stat.Domain.Dtos;

namespace Calvanex.Stat.Domain.Repositories;

public interface IFetchLastVersionCoursesRepository {

    Task<List<LastVersionMaterialView>> FetchAsync(CancellationToken cancellationToken);
}
