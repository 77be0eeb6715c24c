/*
 * Lists the rows of the LatestVersionMaterials set as view objects with a name and an id. The
 * query runs as one projection without change tracking.
 */
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Repositories;
using Microsoft.EntityFrameworkCore;
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Dal.Ef.Repositories
{
    public class DefaultFetchLastVersionCoursesRepository : IFetchLastVersionCoursesRepository
    {
        private readonly CalvanexStatLocalDbContext _dbContext;
        
        public DefaultFetchLastVersionCoursesRepository (CalvanexStatLocalDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public Task<List<LastVersionMaterialView>> FetchAsync(CancellationToken cancellationToken)
        {
            // The view's id is taken from Identity, not from a database key, and no ordering is
            // applied.
            return _dbContext.Set<LatestVersionMaterials>().Select(c=>new LastVersionMaterialView
                {
                    name = c.Name, 
                    id = c.Identity
                })
                .AsNoTracking()
                .ToListAsync(cancellationToken);
        }
    }
}
