/*
 * Describes one tracked client event: client identity and version, node, client-side times as
 * strings, numeric provider and source, and payload text.
 */
namespace Calvanex.Stat.Models;

public class TrackUserActivityTrackModel
{
    public string ClientId { get; set; }
    public string ClientVersion { get; set; }
    public Guid NodeId { get; set; }
    public string ClientStartTime { get; set; }
    public string ClientCurrentTime { get; set; }
    public int Provider { get; set; }
    public int Source { get; set; }
    public string Payload { get; set; }
    public string ExtendedPayload { get; set; }
}
