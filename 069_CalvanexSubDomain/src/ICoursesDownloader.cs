/*
 * Contract that downloads the archive for one queued courses update item.
 */
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain;

public interface ICoursesDownloader
{
    Task DownloadAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken);
}
