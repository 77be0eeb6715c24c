namespace Calvanex.Exam.Domain.Entities;

public enum CourseStatus
{
    /// <summary>
    /// Undefined is zero and so is the default value.
    /// </summary>
    Undefined,
    Available,
    Awaiting,
    Locking
}
