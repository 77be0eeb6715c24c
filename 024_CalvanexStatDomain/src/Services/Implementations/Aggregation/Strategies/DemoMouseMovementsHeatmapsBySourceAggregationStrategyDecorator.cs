/*
 * Appends a record's mouse coordinates to a rolling heatmap kept per source, window height, window
 * width and node. The wrapped strategy runs first. The decorator then returns without saving if
 * the extended payload has no coordinates, no usable window size or no pair with two values. The
 * stored sequence keeps only the newest 500 pairs, dropping the oldest first.
 */
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Domain.Services.Implementations.Aggregation.Strategies;

public class DemoMouseMovementsHeatmapsBySourceAggregationStrategyDecorator
    : IAggregationStrategy {

    private readonly IAggregationStrategy _aggregationStrategy;
    private readonly UserActivityTrackRecord _record;
    private readonly DemoMouseMovementsHeatmapBySourceExtendedPayload? _extendedPayload;
    private readonly IUserActivityTrackRecordAggregationRepository _repository;

    public DemoMouseMovementsHeatmapsBySourceAggregationStrategyDecorator(
        IAggregationStrategy aggregationStrategy,
        UserActivityTrackRecord record,
        DemoMouseMovementsHeatmapBySourceExtendedPayload? extendedPayload,
        IUserActivityTrackRecordAggregationRepository repository
    ) {

        _aggregationStrategy = aggregationStrategy;
        _record = record;
        _extendedPayload = extendedPayload;
        _repository = repository;
    }

    public async Task AggregateAsync(CancellationToken cancellationToken) {

        // The inner strategy runs even when the extended payload is null, so heatmap handling
        // cannot keep course or topic time from being recorded.
        await _aggregationStrategy.AggregateAsync(cancellationToken);

        if(_extendedPayload?.MouseMovements is null || _extendedPayload.MouseMovements.Count == 0)
            return;

        // At least two entries are needed because index 0 is read as width and index 1 as height.
        if(_extendedPayload?.UserInfo?.WindowSize is null || _extendedPayload.UserInfo.WindowSize.Length < 2)
            return;

        // Arrays shorter than two values are dropped; any values beyond the first two are ignored
        // later.
        var mouseMovements = _extendedPayload.MouseMovements
            .Where(mm => mm.Length >= 2)
            .ToList();

        if(mouseMovements.Count == 0)
            return;

        // For a WindowSize of [1920, 1080], height is 1080 and width is 1920.
        var windowsHeight = _extendedPayload.UserInfo.WindowSize[1];

        var windowsWidth = _extendedPayload.UserInfo.WindowSize[0];

        // Each distinct window size on the same source and node gets its own heatmap.
        var heatmap = await _repository.FetchDemoMouseMovementsHeatmapBySourceAsync(
            _record.Source,
            windowsHeight,
            windowsWidth,
            _record.NodeId,
            cancellationToken
        );

        if(heatmap is null) {

            // A new heatmap is stamped with the current local and UTC time rather than the
            // record's time, and it starts with an empty list.
            heatmap = new DemoMouseMovementsHeatmapBySource {
                Timestamp = DateTime.Now,
                UtcTimestamp = DateTime.UtcNow,
                ClientId = _record.ClientId,
                ClientVersion = _record.ClientVersion,
                NodeId = _record.NodeId,
                Source = _record.Source,
                WindowsHeight = windowsHeight,
                WindowsWidth = windowsWidth,
                MouseMovements = new List<int[]>()
            };
        }

        // Stored pairs seed the queue in order, oldest at the front. A fetched heatmap must have a
        // non-null list, because the Queue constructor throws on null.
        var mouseMovementsQueue = new Queue<int[]>(heatmap.MouseMovements!);

        foreach(var mouseMovement in mouseMovements) {

            // Caps the queue at 500: with 500 stored pairs and 3 incoming, each enqueue first
            // drops one old pair, so the 3 oldest go and 500 remain.
            while(mouseMovementsQueue.Count >= 500)
                mouseMovementsQueue.Dequeue();

            // Only the first two values of each array are kept, each narrowed from long to int.
            mouseMovementsQueue.Enqueue(new[] { (int)mouseMovement[0], (int)mouseMovement[1] });
        }

        // The list is replaced with the trimmed queue contents before saving.
        heatmap.MouseMovements = mouseMovementsQueue.ToList();
        
        await _repository.SaveAsync(heatmap, cancellationToken);
    }
}
