/*
 * Totals an employee's watch time per material, each material limited to its own date window taken
 * from the filter. Watch-type activity rows for the employee are joined to materials to expose
 * each material's Identity. The requested materials are then grouped by identical parsed windows,
 * so each distinct window runs one database query. The per-material totals from all the queries
 * are appended to a single list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Dal.Ef.Repositories;

    public class DefaultFetchEmployeeActivityByCoursesWithIntervalRepository
    : IFetchEmployeeActivityByCoursesWithIntervalRepository
{
    private readonly CalvanexStatLocalDbContext _dbContext;
        
    public DefaultFetchEmployeeActivityByCoursesWithIntervalRepository(CalvanexStatLocalDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<ICollection<EmployeeActivityByCoursesView>> FetchAsync(EmployeeActivityByCoursesWithIntervalFilter filter, CancellationToken cancellationToken)
    {
        var statMaterialQuery = _dbContext.Set<EmployeeActivityByCourses>().AsQueryable();

        statMaterialQuery = statMaterialQuery.Where(e => e.EmployeeId == filter.Employeeid);
        
        statMaterialQuery = statMaterialQuery.Where(e => (ActionType)e.Type == ActionType.Watch);
        
        var materials = _dbContext.Set<Material>();
        
        // The join replaces the activity's internal material key with Material.Identity, so the
        // material ids in the filter are matched against Identity.
        var stateMaterialQuery =  statMaterialQuery.Join(
            materials,
            q => q.MaterialId,
            m => m.Id,
            (q, m) => new {MaterialId = m.Identity ,q.SpentTime,q.Timestamp});

        var result = new List<EmployeeActivityByCoursesView>();

        // A null or empty material list returns an empty result rather than all activity.
        if (filter.MaterialsWithInterval != null && filter.MaterialsWithInterval.Any())
        {
            var materialsWithInterval = filter.MaterialsWithInterval.Select(material =>
            {
                // A missing or unparsable bound leaves default(DateTime), which becomes null and
                // drops that side of the window; e.g. From "" with a valid To filters only by end
                // date.
                DateTime.TryParse(material.From, out var from);
                DateTime.TryParse(material.To, out var to);
                return new
                {
                    MaterialId = material.MaterialId,
                    StartDate = from == default ? null : from as DateTime?,
                    EndDate = to == default ? null : to as DateTime?
                };
            }).GroupBy(f => new {f.StartDate, f.EndDate}).ToList();
         

            foreach (var group in materialsWithInterval)
            {
                var materialIds = group.Select(f => f.MaterialId);
                
                var intervalQuery = stateMaterialQuery.Where(m=>materialIds.Contains(m.MaterialId));
                // Comparing Timestamp.Date makes activity anywhere on the end date's day pass the
                // upper bound.
                if (group.Key.StartDate != null) intervalQuery = intervalQuery.Where(m => m.Timestamp.Date >= group.Key.StartDate);
                if (group.Key.EndDate != null) intervalQuery = intervalQuery.Where(m => m.Timestamp.Date <= group.Key.EndDate);
                
                // Seconds are summed as doubles and converted back to a TimeSpan; a material
                // listed under two different windows yields two rows.
                result.AddRange(await intervalQuery.GroupBy(e => new {MaterialId = e.MaterialId})
                    .Select(g => new EmployeeActivityByCoursesView
                    {
                        MaterialId = g.Key.MaterialId,
                        SpentTime = TimeSpan.FromSeconds(g.Sum(e => e.SpentTime.TotalSeconds))
                    }).AsNoTracking().ToListAsync(cancellationToken));
                
            }
        }
        
        return result;
    }
}
