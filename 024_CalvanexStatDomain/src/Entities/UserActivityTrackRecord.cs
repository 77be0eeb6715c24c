/*
 * Raw tracking event from a client, where Source selects the aggregation strategy. Payload and
 * ExtendedPayload hold JSON that the factory deserializes, and IsAggregated is set once the
 * default strategy chain finishes and commits.
 */
namespace Calvanex.Stat.Domain.Entities;

public class UserActivityTrackRecord
    : Entity<long> {

    public string? ClientId { get; set; }

    public string? ClientVersion { get; set; }

    public Guid NodeId { get; set; }

    public DateTime ClientStartTime { get; set; }

    public DateTime ClientCurrentTime { get; set; }

    public string? Provider { get; set; }

    public UserActivitySource Source { get; set; }

    public string? Payload { get; set; }

    public string? ExtendedPayload { get; set; }

    public bool IsAggregated { get; set; }
}
