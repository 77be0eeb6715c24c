/*
 * Running time total for one employee, material and activity type. The courses strategy adds each
 * record's clamped interval to SpentTime, stores that same amount in LastSpentTime, and uses
 * LastClientFinishTime to avoid counting overlapping time twice.
 */
namespace Calvanex.Stat.Domain.Entities;

public class EmployeeActivityByCourses
    : Entity<long> {

    public string? ClientId { get; set; }

    public string? ClientVersion { get; set; }

    public Guid NodeId { get; set; }

    public Guid EmployeeId { get; set; }

    public long MaterialId { get; set; }

    public virtual Material? Material { get; set; }

    public TimeSpan SpentTime { get; set; }

    public TimeSpan LastSpentTime { get; set; }

    public DateTime LastClientStartTime { get; set; }

    public DateTime LastClientFinishTime { get; set; }

    public EmployeeActivityByCoursesType Type { get; set; }
}
