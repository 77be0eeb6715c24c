using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain.Repositories;

public interface IAddCoursesUpdateQueueItemRepository
{
    Task AddAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken);
}
