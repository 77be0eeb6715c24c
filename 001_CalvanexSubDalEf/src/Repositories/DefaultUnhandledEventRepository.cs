/*
 * Records an UnhandledEvent entity in its table and saves at once. The save also commits any other
 * changes pending on the same injected context.
 */
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;

namespace Calvanex.Sub.Dal.Ef.Repositories
{
    public class DefaultUnhandledEventRepository : IUnhandledEventRepository
    {
        private readonly CalvanexSubLocalDbContext _dbContext;

        public DefaultUnhandledEventRepository(CalvanexSubLocalDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public async Task AddAsync(UnhandledEvent entity, CancellationToken cancellationToken)
        {
            await _dbContext.Set<UnhandledEvent>().AddAsync(entity, cancellationToken).ConfigureAwait(false);
            await _dbContext.SaveChangesAsync(cancellationToken);
        }            
    }
}
