/*
 * Finds and deletes old LDAP search result records in batches. A caller first asks for a batch of
 * ids and then passes them back for removal.
 */
using Microsoft.EntityFrameworkCore;

using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Repositories;

namespace Calvanex.Auth.Dal.Ef.Repositories
{
    public class RemovableLdapUserSearchResultRecordRepository : IRemovableLdapUserSearchResultRecordRepository
    {
        private readonly CalvanexAuthLocalDbContext _dbContext;
        private readonly DbSet<LdapUserSearchResultRecord> _set;

        public RemovableLdapUserSearchResultRecordRepository(CalvanexAuthLocalDbContext dbContext)
        {
            _dbContext = dbContext;
            _set = dbContext.Set<LdapUserSearchResultRecord>();
        }

        public Task<List<int>> GetRemovableIdsAsync(int moreThanHoursAgo, int take, CancellationToken cancellationToken)
        {
            var now = DateTime.Now;
            return _set.AsQueryable()
                .AsNoTracking()
                .Where(e => e.CreatedBy.AddHours(moreThanHoursAgo) < now)
                .OrderBy(e => e.Id)
                .Take(take)
                .Select(e => e.Id)
                .ToListAsync(cancellationToken);
        }

        public Task RemoveAsync(ICollection<int> ids, CancellationToken cancellationToken)
        {
            foreach (var id in ids)
            {
                // Stub entities holding only the Id let EF delete by key without loading the rows
                // first.
                _set.Remove(new LdapUserSearchResultRecord { Id = id });
            }

            return _dbContext.SaveChangesAsync(cancellationToken);
        }
    }
}
