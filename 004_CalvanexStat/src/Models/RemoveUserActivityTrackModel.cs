/*
 * Carries a node id and a From and To range, both held as strings.
 */
namespace Calvanex.Stat.Models;

public class RemoveUserActivityTrackModel
{
    public Guid NodeId { get; set; }
    public string From { get; set; }
    public string To { get; set; }
}
