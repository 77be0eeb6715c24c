namespace Calvanex.Stat.Domain;

/// <summary>
/// What an activity row is logged against; read from EmployeeActivityByCourses.Type, where course
/// material time is the preparation time (EmployeeActivityByCoursesType.Prepare).
/// </summary>
public enum LogObjectType {
    Material = 0
}
