/*
 * Request body for the heatmap endpoint; the controller casts Source to UserActivitySource.
 */
namespace Calvanex.Stat.Models;

public class DemoMouseMovementsHeatmapsBySourceModel
{
    public Guid NodeId { get; set; }
    public int Source { get; set; }
    public int WindowsHeight { get; set; }
    public int WindowsWidth { get; set; }
}
