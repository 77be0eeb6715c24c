/*
 * Looks up one heatmap by source, window height, window width and node id, and the result may be
 * null.
 */
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Domain.Repositories;

public interface IDemoMouseMovementsHeatmapsBySourceRepository {

    Task<DemoMouseMovementsHeatmapBySource?> FetchAsync(
        UserActivitySource source,
        int windowsHeight,
        int windowsWidth,
        Guid nodeId,
        CancellationToken cancellationToken);
}
