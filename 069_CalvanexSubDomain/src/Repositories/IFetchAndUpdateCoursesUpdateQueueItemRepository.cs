using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain.Repositories;

public interface IFetchAndUpdateCoursesUpdateQueueItemRepository
{
    /// <summary>
    /// The oldest unfinished queue item, or null.
    /// </summary>
    Task<CoursesUpdateQueueItem> FetchAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Saves the item together with the given events.
    /// </summary>
    Task UpdateAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken, params Event[] events);
}
