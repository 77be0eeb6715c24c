/*
 * JSON payload shape for course activity, naming the employee plus the material's Guid, version
 * and name.
 */
namespace Calvanex.Stat.Domain.Dtos;

public class EmployeeActivityByCoursesPayload {

    public Guid EmployeeId { get; set; }

    public Guid MaterialId { get; set; }

    public int MaterialVersion { get; set; }

    public string MaterialName { get; set; } = null!;
}
