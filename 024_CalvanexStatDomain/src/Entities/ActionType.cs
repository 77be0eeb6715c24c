namespace Calvanex.Stat.Domain.Entities;

/// <summary>
/// What an employee did with a material; read from EmployeeActivityByCourses.Type, where watching
/// is preparation (EmployeeActivityByCoursesType.Prepare).
/// </summary>
public enum ActionType {
    Watch = 0
}
