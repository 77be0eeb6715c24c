/*
 * For a node and a set of ids, returns the personal material ids or the personal courses
 * themselves.
 */
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain.Repositories;

public interface ICourseRepository
{
    Task<ICollection<Guid>> GetPersonalMaterialIdsAsync(Guid nodeId, ICollection<Guid> ids);
    Task<ICollection<Course>> GetPersonalCoursesAsync(Guid nodeId, ICollection<Guid> ids);
}
