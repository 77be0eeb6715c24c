/*
 * Sums, per employee, the time spent on preparation activity for course materials. FetchAsync
 * builds a single query: it keeps preparation rows, joins them to materials, adds the optional
 * employee, material and date filters, then groups by employee and sums the time. Nothing runs
 * against the database until ToListAsync.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Dal.Ef.Repositories
{
    public class DefaultFetchEmployeeAggregatedActivityByCoursesRepository : IFetchEmployeeAggregatedActivityByCoursesRepository
    {
        private readonly CalvanexStatLocalDbContext _dbContext;

        public DefaultFetchEmployeeAggregatedActivityByCoursesRepository(CalvanexStatLocalDbContext dbContext)
        {
            _dbContext = dbContext;
        }


        public async Task<ICollection<EmployeeAggregatedActivityByCoursesView>>
            FetchAsync(EmployeeActivityFilter filter, CancellationToken cancellationToken)
        {
            // Only preparation rows are counted, and the inner join drops activity whose material
            // row is missing.
            var oldActivity = _dbContext.Set<Domain.Entities.EmployeeActivityByCourses>().AsQueryable().Where(e => e.Type==Domain.Entities.EmployeeActivityByCoursesType.Prepare)
                .Join(
                    _dbContext.Set<Domain.Entities.Material>(),
                    q => q.MaterialId,
                    m => m.Id,
                    (q, m) => new
                    {
                        MaterialName = m.Name,
                        MaterialIdentity = m.Identity,
                        MaterialId = m.Id,
                        EmployeeId = q.EmployeeId,
                        SpentTime = q.SpentTime,
                        Timestamp = q.Timestamp
                    });
            // A null or empty list adds no employee condition, and Contains becomes an SQL IN
            // clause.
            if (filter.EmployeeIds != null && filter.EmployeeIds.Any())
                oldActivity = oldActivity.Where(e => filter.EmployeeIds.Contains(e.EmployeeId));
            // Material ids are matched against the material's Identity, not its primary key Id.
            if (filter.MaterialIds != null && filter.MaterialIds.Any())
                oldActivity = oldActivity.Where(e => filter.MaterialIds.Contains(e.MaterialIdentity));
            // A null or unparseable From leaves the start open. Both bounds compare only the
            // calendar day of Timestamp, so a To that parses to midnight still includes activity
            // later that day.
            if (DateTime.TryParse(filter.From, out var startDate))
                oldActivity = oldActivity.Where(e => e.Timestamp.Date >= startDate);
            if (DateTime.TryParse(filter.To, out var endDate))
                oldActivity = oldActivity.Where(e => e.Timestamp.Date <= endDate);
            
            // Seconds are summed as doubles and turned back into a TimeSpan, so 90 s plus 30 s
            // gives 2 minutes. Employees with no matching rows are absent from the result.
            var summaryView = oldActivity
                .GroupBy(g => g.EmployeeId)
                .Select(
                    g => new EmployeeAggregatedActivityByCoursesView
                    {
                        EmployeeId = g.Key,
                        SpentTime = TimeSpan.FromSeconds(g.Sum(e => e.SpentTime.TotalSeconds))
                    })
                .AsNoTracking();

            // The whole query runs here, and it honours cancellation.
            return await summaryView.ToListAsync(cancellationToken);
        }
    }
}
