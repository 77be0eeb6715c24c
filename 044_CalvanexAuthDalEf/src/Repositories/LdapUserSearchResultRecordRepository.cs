/*
 * Stores and pages cached LDAP user search results keyed by a request hash. AddAsync stamps a
 * batch and inserts it with one save. GetUsersClaimsAsync filters by hash, can drop records
 * flagged incorrect, sorts, and pages. It returns only the claims text, together with a total
 * count.
 */
using Microsoft.EntityFrameworkCore;

using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Repositories;

namespace Calvanex.Auth.Dal.Ef.Repositories
{
    public class LdapUserSearchResultRecordRepository : ILdapUserSearchResultRecordRepository
    {
        private readonly CalvanexAuthLocalDbContext _dbContext;
        private readonly DbSet<LdapUserSearchResultRecord> _set;

        public LdapUserSearchResultRecordRepository(CalvanexAuthLocalDbContext dbContext)
        {
            _dbContext = dbContext;
            _set = dbContext.Set<LdapUserSearchResultRecord>();
        }

        public async Task<(int, List<string>)> GetUsersClaimsAsync(string requestHash, bool hideIncorrect, string sortField, bool sortAsc, int skip, int take)
        {
            var initialQuery = _set
                .AsQueryable()
                .AsNoTracking()
                .Where(e => e.RequestHash == requestHash);

            if (hideIncorrect)
            {
                initialQuery = initialQuery.Where(e => !e.IsIncorrect);
            }

            // Only FullName and Login are sortable. Any other sortField, null included, leaves the
            // rows unordered, so Skip and Take have no fixed order to page over.
            var orderQuery = sortField switch
            {
                "FullName" => sortAsc ? initialQuery.OrderBy(e => e.FullName) : initialQuery.OrderByDescending(e => e.FullName),
                "Login" => sortAsc ? initialQuery.OrderBy(e => e.Login) : initialQuery.OrderByDescending(e => e.Login),
                _ => initialQuery
            };

            var usersClaims = await orderQuery.Skip(skip).Take(take)
                .Select(e => e.Claims)
                .ToListAsync();

            // The count covers every matching row, not just the page. With hideIncorrect it counts
            // the filtered query, otherwise every row for the hash. For example, 30 rows with skip
            // 20 and take 10 give a count of 30 and 10 claims.
            var count = hideIncorrect
                ? await orderQuery.CountAsync()
                : await _set
                    .AsQueryable()
                    .AsNoTracking()
                    .Where(e => e.RequestHash == requestHash)
                    .CountAsync();

            return (count, usersClaims);
        }

        public async Task AddAsync(ICollection<LdapUserSearchResultRecord> records)
        {
            foreach (var record in records)
            {
                record.CreatedBy = DateTime.Now;
                await _set.AddAsync(record);
            }

            await _dbContext.SaveChangesAsync();
        }
    }
}
