using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain.Repositories;

public interface IActiveOperationRepository
{
    Task<CoursesUpdateQueueItem> CourseUpdateLaunchedAsync(CancellationToken cancellationToken);
}
