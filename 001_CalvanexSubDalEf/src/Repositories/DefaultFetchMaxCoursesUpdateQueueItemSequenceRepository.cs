/*
 * Finds the highest Seq among course-update queue items by loading every value and taking the
 * maximum in memory. An empty queue yields 0.
 */
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Calvanex.Sub.Dal.Ef.Repositories
{
    public class DefaultFetchMaxCoursesUpdateQueueItemSequenceRepository : IFetchMaxCoursesUpdateQueueItemSequenceRepository
    {
        private readonly CalvanexSubLocalDbContext _dbContext;

        public DefaultFetchMaxCoursesUpdateQueueItemSequenceRepository(CalvanexSubLocalDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public async Task<long> FetchAsync()
        {
            var sequences = await _dbContext.Set<CoursesUpdateQueueItem>().Select(e => e.Seq).ToListAsync();

            // With Seq values 1, 4 and 2, this returns 4.
            return sequences.Any() ? sequences.Max(e => e) : 0;
        }
    }
}
