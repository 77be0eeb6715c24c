/*
 * Contract that starts the update step for one queued courses update item.
 */
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain;

public interface ICourseUpdateStarter
{
    Task StartAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken);
}
