/*
 * View shape pairing an employee and a material with the time spent on it.
 */
namespace Calvanex.Stat.Domain.Dtos;

public class EmployeeActivityByCoursesView {

    public Guid EmployeeId { get; set; }

    public Guid MaterialId { get; set; }

    public string MaterialName { get; set; } = null!;

    public TimeSpan SpentTime { get; set; }
}
