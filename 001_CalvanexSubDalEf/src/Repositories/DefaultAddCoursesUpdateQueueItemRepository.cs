/*
 * Enqueues a course-update queue item only when no other item is still in progress, meaning any
 * status other than Done or Failed. A static semaphore serialises the check and the insert across
 * all instances in the process.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Exceptions;
using Calvanex.Sub.Domain.Repositories;

namespace Calvanex.Sub.Dal.Ef.Repositories;

public class DefaultAddCoursesUpdateQueueItemRepository : IAddCoursesUpdateQueueItemRepository
{
    private readonly CalvanexSubLocalDbContext _dbContext;
    private readonly DbSet<CoursesUpdateQueueItem> _coursesUpdateJobSet;
    private static readonly SemaphoreSlim _sem = new(1, 1);

    public DefaultAddCoursesUpdateQueueItemRepository(CalvanexSubLocalDbContext dbContext)
    {
        _dbContext = dbContext;
        _coursesUpdateJobSet = dbContext.Set<CoursesUpdateQueueItem>();
    }

    public async Task AddAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken)
    {
        await _sem.WaitAsync(cancellationToken);
        try
        {
            // Any item that is not yet Done or Failed blocks the add. The caller gets
            // CoursesUpdateAlreadyStartedException and nothing is saved.
            if (_coursesUpdateJobSet.Any(e => e.Status != QueueItemStatus.Done && e.Status != QueueItemStatus.Failed))
            {
                throw new CoursesUpdateAlreadyStartedException();
            }

            await _coursesUpdateJobSet.AddAsync(coursesUpdateQueueItem, cancellationToken);

            await _dbContext.SaveChangesAsync(cancellationToken);
        }
        finally
        {
            _sem.Release();
        }
    }
}
