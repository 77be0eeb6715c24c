/*
 * Sums the time each employee spent on each material, grouped by material identity, with optional
 * employee, material and date filters. Each total is labelled with the name from the
 * latest-version material set. The query is composed against the database context, runs once
 * asynchronously, and is reordered in memory when employee ids were supplied.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Dal.Ef.Repositories
{
    public class DefaultFetchEmployeeActivityByCoursesRepository : IFetchEmployeeActivityByCoursesRepository
    {
        private readonly CalvanexStatLocalDbContext _dbContext;

        public DefaultFetchEmployeeActivityByCoursesRepository(CalvanexStatLocalDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public async Task<ICollection<EmployeeActivityByCoursesView>> FetchAsync(EmployeeActivityFilter filter, CancellationToken cancellationToken)
        {
            // Keeps only rows whose Type maps to Material, and joins to Material to get the
            // Identity that the later filtering and grouping use.
            var query = _dbContext.Set<EmployeeActivityByCourses>()
                .AsQueryable()
                .Where(e => (Domain.LogObjectType)e.Type == Domain.LogObjectType.Material)
                .Join(_dbContext.Set<Material>(), q => q.MaterialId, m => m.Id, (q, m) => new
                {
                    MaterialName = m.Name,
                    MaterialIdentity = m.Identity,
                    MaterialId = m.Id,
                    q.EmployeeId,
                    q.SpentTime,
                    q.Timestamp,
                });

            if (filter.EmployeeIds != null && filter.EmployeeIds.Any())
            {
                query = query.Where(e => filter.EmployeeIds.Contains(e.EmployeeId));
            }

            if (filter.MaterialIds != null && filter.MaterialIds.Any())
            {
                // MaterialIds is matched against the material Identity, not its row Id.
                query = query.Where(e => filter.MaterialIds.Contains(e.MaterialIdentity));
            }

            // A missing or unparseable From or To value adds no bound. Comparing Timestamp.Date
            // makes both bounds whole-day inclusive, so a record late on the To day is still kept.
            if (DateTime.TryParse(filter.From, out var startDate))
            {
                query = query.Where(e => e.Timestamp.Date >= startDate);
            }

            if (DateTime.TryParse(filter.To, out var endDate))
            {
                query = query.Where(e => e.Timestamp.Date <= endDate);
            }

            // Grouping by Identity adds the time from every version of a material together, by
            // summing seconds and converting them back to a TimeSpan. The inner join drops any
            // group that has no LatestVersionMaterials row.
            var baseRes = await query
                .GroupBy(e => new { e.EmployeeId, e.MaterialIdentity })
                .Select(g => new
                {
                    MaterialId = g.Key.MaterialIdentity,
                    g.Key.EmployeeId,
                    SpentTime = TimeSpan.FromSeconds(g.Sum(e => e.SpentTime.TotalSeconds))
                })
                .Join(_dbContext.Set<LatestVersionMaterials>(), q => q.MaterialId, m => m.Identity, (q, m) => new
                {
                    q.MaterialId,
                    MaterialName = m.Name,
                    q.EmployeeId,
                    q.SpentTime,
                })
                .Select(e => new EmployeeActivityByCoursesView
                {
                    EmployeeId = e.EmployeeId,
                    MaterialId = e.MaterialId,
                    MaterialName = e.MaterialName,
                    SpentTime = e.SpentTime,
                })
                .AsNoTracking()
                .ToListAsync(cancellationToken);

            // Results follow the caller's EmployeeIds order, then material name within each
            // employee.
            if (filter.EmployeeIds?.Count > 0)
            {
                return baseRes
                    .OrderBy(e => filter.EmployeeIds.IndexOf(e.EmployeeId))
                    .ThenBy(e => e.MaterialName)
                    .ToList();
            }

            // Without employee ids, rows keep whatever order the database returned.
            return baseRes;
        }
    }
}
