/*
 * Stores events ordered by Seq. Callers can read the highest sequence, read a batch starting from
 * the lowest sequence, append one event or delete one. Each write is saved at once.
 */
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Calvanex.Sub.Dal.Ef.Repositories
{
    public class DefaultEventRepository : IEventRepository
    {
        private readonly CalvanexSubLocalDbContext _dbContext;

        public DefaultEventRepository(CalvanexSubLocalDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public async Task<long> FetchMaxSequenceAsync()
        {
            // Every Seq is loaded and the maximum is taken in memory. An empty table gives 0
            // instead of an exception.
            var sequences = await _dbContext.Set<Event>().Select(e => e.Seq).ToListAsync();

            return sequences.Any() ? sequences.Max(e => e) : 0;
        }

        public Task<List<Event>> FetchAsync(int take, CancellationToken cancellationToken)
        {
            // Returns an oldest-first, untracked batch: with Seq 4, 9 and 2 and take 2, events 2
            // and 4 come back.
            return _dbContext.Set<Event>()
                .OrderBy(e => e.Seq)
                .Take(take)
                .AsNoTracking()
                .ToListAsync(cancellationToken);
        }

        public async Task AddAsync(Event entity, CancellationToken cancellationToken)
        {
            await _dbContext.Set<Event>().AddAsync(entity, cancellationToken).ConfigureAwait(false);
            await _dbContext.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        }

        public Task DeleteAsync(Event entity, CancellationToken cancellationToken)
        {
            _dbContext.Remove(entity);
            return _dbContext.SaveChangesAsync(cancellationToken);
        } 
    }
}
