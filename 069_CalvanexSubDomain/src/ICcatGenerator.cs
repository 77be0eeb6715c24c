/*
 * Contract that runs ccat generation for one queued courses update item.
 */
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain;

public interface ICcatGenerator
{
    Task GenerateAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken);
}
