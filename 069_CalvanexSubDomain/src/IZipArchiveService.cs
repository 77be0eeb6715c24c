/*
 * Contract that extracts a queued item's zip archive, synchronously.
 */
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain;

public interface IZipArchiveService
{
    void Unzip(CoursesUpdateQueueItem coursesUpdateQueueItem);
}
