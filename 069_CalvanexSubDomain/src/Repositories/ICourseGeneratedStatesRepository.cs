/*
 * Keys each course's generation state by course name together with the queue message id, with
 * separate calls for adding a new state and saving one.
 */
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain.Repositories;

/// <summary>
/// Per-course generation state of one queue item.
/// </summary>
public interface ICourseGeneratedStatesRepository
{
    Task<CourseGeneratedState> FetchAsync(string courseName, Guid coursesUpdateMessageId, CancellationToken cancellationToken);
    Task AddAsync(CourseGeneratedState entity, CancellationToken cancellationToken);
    Task UpdateAsync(CourseGeneratedState entity, CancellationToken cancellationToken);
}
