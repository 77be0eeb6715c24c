/*
 * Builds per-topic activity statistics for employees by reading activity records through EF Core,
 * joined with their materials. Optional filters narrow the records by employee, material identity
 * and date range. The filtered records are grouped by employee, material identity and topic into
 * total time spent and earliest start. The current material name and the topic name and number are
 * then joined in. When employee IDs are given, the rows come back in the order of that list.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Dal.Ef.Repositories;

public class DefaultFetchEmployeeActivityByTopicsRepository : IFetchEmployeeActivityByTopicsRepository
{
    private readonly CalvanexStatLocalDbContext _dbContext;

    public DefaultFetchEmployeeActivityByTopicsRepository(CalvanexStatLocalDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<ICollection<EmployeeActivityByTopicsView>> FetchAsync(
        EmployeeActivityFilter filter,
        CancellationToken cancellationToken)
    {
        // The join with Material is needed because activity rows hold only a material row ID,
        // while the material filter and grouping use the material's Identity.
        var query = _dbContext.Set<EmployeeActivityByTopics>()
            .AsQueryable()
            .Join(_dbContext.Set<Material>(),
                q => q.MaterialId,
                m => m.Id, (q, m) => new
                {
                    m.Name,
                    m.Identity,
                    m.Id,
                    q.TopicId,
                    q.EmployeeId,
                    q.SpentTime,
                    q.Timestamp,
                    q.LastClientStartTime
                });

        // A null or empty list adds no condition, so it means all employees rather than none; the
        // same holds for material IDs.
        if (filter.EmployeeIds is not null && filter.EmployeeIds.Any())
        {
            query = query.Where(e => filter.EmployeeIds.Contains(e.EmployeeId));
        }

        if (filter.MaterialIds is not null && filter.MaterialIds.Any())
        {
            query = query.Where(e => filter.MaterialIds.Contains(e.Identity));
        }

        // An unparseable or missing From or To simply leaves that side of the range open. Only the
        // date part of Timestamp is compared, so a To value without a time includes its whole day.
        if (DateTime.TryParse(filter.From, out var startDate))
        {
            query = query.Where(e => e.Timestamp.Date >= startDate);
        }

        if (DateTime.TryParse(filter.To, out var endDate))
        {
            query = query.Where(e => e.Timestamp.Date <= endDate);
        }

        // Each group sums its seconds, so rows of 90 s and 30 s give a SpentTime of 2 minutes.
        // Inner joins drop groups with no LatestVersionMaterials row or no Topic.
        var results = await query
            .GroupBy(q => new
            {
                q.EmployeeId,
                q.Identity,
                q.TopicId
            })
            .Select(g => new
            {
                g.Key.Identity,
                g.Key.EmployeeId,
                g.Key.TopicId,
                StartPreparationDate = g.Min(e=>e.LastClientStartTime),
                SpentTime = TimeSpan.FromSeconds(g.Sum(e=>e.SpentTime.TotalSeconds))
            })
            .Join(
                _dbContext.Set<LatestVersionMaterials>(),
                q => q.Identity,
                m => m.Identity, (q, m) => new
                {
                    MaterialId = q.Identity,
                    MaterialName = m.Name,
                    q.TopicId,
                    q.EmployeeId,
                    q.SpentTime,
                    q.StartPreparationDate
                })
            .Join(_dbContext.Set<Topic>(),
                q => q.TopicId,
                t => t.Id,
                (q,t) => new
                {
                    TopicName = t.Name,
                    TopicNumber = t.Number,
                    q.MaterialId,
                    q.EmployeeId,
                    q.SpentTime,
                    q.MaterialName,
                    q.StartPreparationDate
                })
            .Select(e => new EmployeeActivityByTopicsView
            {
                EmployeeId = e.EmployeeId,
                MaterialName = e.MaterialName,
                TopicName = e.TopicName,
                SpentTime = e.SpentTime,
                TopicNumber = e.TopicNumber,
                StartPreparationDate = e.StartPreparationDate
            })
            .AsNoTracking()
            .ToListAsync(cancellationToken);

        // Rows are sorted by each employee's position in the filter list, then by material name,
        // topic number and topic name. Without an employee filter, the database order is kept.
        return filter.EmployeeIds is not { Count: > 0 }
            ? results
            : results.OrderBy(e => filter.EmployeeIds.IndexOf(e.EmployeeId))
                .ThenBy(e => e.MaterialName)
                .ThenBy(e => e.TopicNumber)
                .ThenBy(e => e.TopicName)
                .ToList();

    }
}
