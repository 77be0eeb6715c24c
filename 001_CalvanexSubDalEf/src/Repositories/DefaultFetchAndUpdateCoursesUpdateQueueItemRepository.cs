/*
 * Drives the course-update queue. FetchAsync returns the oldest item still in progress.
 * UpdateAsync writes that item's changes together with any new events in a single SaveChanges
 * call.
 */
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Calvanex.Sub.Dal.Ef.Repositories
{
    public class DefaultFetchAndUpdateCoursesUpdateQueueItemRepository : IFetchAndUpdateCoursesUpdateQueueItemRepository
    {
        private readonly CalvanexSubLocalDbContext _dbContext;

        public DefaultFetchAndUpdateCoursesUpdateQueueItemRepository(CalvanexSubLocalDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public Task<CoursesUpdateQueueItem?> FetchAsync(CancellationToken cancellationToken)
        {
            // Picks the lowest Seq among items that are not Done or Failed. The result is null
            // when every item is finished or the queue is empty.
            return _dbContext.Set<CoursesUpdateQueueItem>()
                .Where(e =>
                    e.Status != QueueItemStatus.Done &&
                    e.Status != QueueItemStatus.Failed)
                .OrderBy(e => e.Seq)
                .FirstOrDefaultAsync(cancellationToken);
        }

        public async Task UpdateAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken, params Event[] events)
        {
            _dbContext.Set<CoursesUpdateQueueItem>().Update(coursesUpdateQueueItem);
            // With no events, only the queue item is updated. Each event is only marked Added here
            // and is stored by the save below.
            if (events.Length > 0)
            {
                await AddEventsAsync(events, cancellationToken);
            }

            await _dbContext.SaveChangesAsync(cancellationToken);
        }

        private async Task AddEventsAsync(Event[] events, CancellationToken cancellationToken)
        {
            var set = _dbContext.Set<Event>();
            foreach (var item in events)
            {
                await set.AddAsync(item, cancellationToken);
            }
        }
    }
}
