/*
 * Heatmap row for one source, window height, window width and node, holding integer coordinate
 * pairs that the heatmap decorator caps at the newest 500.
 */
namespace Calvanex.Stat.Domain.Entities;

public class DemoMouseMovementsHeatmapBySource
    : Entity<long> {

    public string? ClientId { get; set; }

    public string? ClientVersion { get; set; }

    public Guid NodeId { get; set; }

    public int WindowsHeight { get; set; }

    public int WindowsWidth { get; set; }

    public UserActivitySource Source { get; set; }

    public ICollection<int[]>? MouseMovements { get; set; }
}
