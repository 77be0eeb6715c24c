/*
 * Looks up one heatmap by source, window height, window width and node id. When several rows
 * match, the lowest Id is returned; when none match, null is returned.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Dal.Ef.Repositories;

public class DefaultDemoMouseMovementsHeatmapsBySourceRepository : IDemoMouseMovementsHeatmapsBySourceRepository
{
    private readonly CalvanexStatLocalDbContext _dbContext;

    public DefaultDemoMouseMovementsHeatmapsBySourceRepository(CalvanexStatLocalDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public Task<DemoMouseMovementsHeatmapBySource?> FetchAsync(
        UserActivitySource source,
        int windowsHeight, int windowsWidth,
        Guid nodeId,
        CancellationToken cancellationToken)
    {
        // AsNoTracking means edits to the returned object are not saved by this context's
        // SaveChangesAsync.
        return _dbContext.Set<DemoMouseMovementsHeatmapBySource>()
            .Where(e => e.Source == source
                && e.WindowsHeight == windowsHeight
                && e.WindowsWidth == windowsWidth
                && e.NodeId == nodeId)
            .OrderBy(e => e.Id)
            .AsNoTracking()
            .FirstOrDefaultAsync(cancellationToken);
    }
}
