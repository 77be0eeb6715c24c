/*
 * View shape holding one employee's total time spent.
 */
namespace Calvanex.Stat.Domain.Dtos;

public class EmployeeAggregatedActivityByCoursesView {

    public Guid EmployeeId { get; set; }

    public TimeSpan SpentTime { get; set; }
}
