/*
 * Running time total for one employee, material and topic. It is kept like the course total, but
 * it has its own last finish time, so its sum can differ from the course sum for the same records.
 */
namespace Calvanex.Stat.Domain.Entities;

public class EmployeeActivityByTopics
    : Entity<long> {

    public string? ClientId { get; set; }

    public string? ClientVersion { get; set; }

    public Guid NodeId { get; set; }

    public Guid EmployeeId { get; set; }

    public long MaterialId { get; set; }

    public virtual Material? Material { get; set; }

    public long TopicId { get; set; }

    public virtual Topic? Topic { get; set; }

    public TimeSpan SpentTime { get; set; }

    public TimeSpan LastSpentTime { get; set; }

    public DateTime LastClientStartTime { get; set; }

    public DateTime LastClientFinishTime { get; set; }
}
