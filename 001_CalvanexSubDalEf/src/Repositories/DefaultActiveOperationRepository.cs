/*
 * Treats the newest course-update queue item, whatever its status, as the latest launched
 * operation.
 */
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Calvanex.Sub.Dal.Ef.Repositories
{
    public class DefaultActiveOperationRepository : IActiveOperationRepository
    {
        private readonly CalvanexSubLocalDbContext _dbContext;

        public DefaultActiveOperationRepository(CalvanexSubLocalDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public Task<CoursesUpdateQueueItem?> CourseUpdateLaunchedAsync(CancellationToken cancellationToken)
        {
            // The highest Seq wins: with items 3, 7 and 5, the item with Seq 7 is returned. An
            // empty table yields null.
            return _dbContext.Set<CoursesUpdateQueueItem>()
                .OrderByDescending(q => q.Seq)
                .FirstOrDefaultAsync(cancellationToken);
        }
    }
}
