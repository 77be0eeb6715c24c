/*
 * Contract that applies a queued zip-archive update and returns the events it produces.
 */
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain;

public interface ICatalogUpdaterViaZipArchive
{
    Task<Event[]> UpdateAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken);
}
