/*
 * Reads and writes generated course state rows, looked up by course name and course-update message
 * id. Adds and updates are saved at once through the injected context. An update first stamps
 * LastUpdated with the current UTC time.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;

namespace Calvanex.Sub.Dal.Ef.Repositories;

public class DefaultCourseGeneratedStatesRepository : ICourseGeneratedStatesRepository
{
    private readonly CalvanexSubLocalDbContext _dbContext;

    private readonly DbSet<CourseGeneratedState> _set;

    public DefaultCourseGeneratedStatesRepository(CalvanexSubLocalDbContext dbContext)
    {
        _dbContext = dbContext;
        _set = dbContext.Set<CourseGeneratedState>();
    }

    public Task<CourseGeneratedState?> FetchAsync(string courseName, Guid coursesUpdateMessageId, CancellationToken cancellationToken)
    {
        // Both the course name and the message id must match; if nothing matches, the result is
        // null.
        return _set.FirstOrDefaultAsync(e => e.CourseName == courseName && e.CoursesUpdateMessageId == coursesUpdateMessageId, cancellationToken);
    }

    public async Task AddAsync(CourseGeneratedState entity, CancellationToken cancellationToken)
    {
        await _set.AddAsync(entity, cancellationToken);
        await _dbContext.SaveChangesAsync(cancellationToken);
    }

    public Task UpdateAsync(CourseGeneratedState entity, CancellationToken cancellationToken)
    {
        // This is set before Update so that the new timestamp is part of the saved values.
        entity.LastUpdated = DateTime.UtcNow;
        _set.Update(entity);
        return _dbContext.SaveChangesAsync(cancellationToken);
    }
}
