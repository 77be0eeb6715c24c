namespace Calvanex.Exam.Domain.Entities;

public enum CourseStatus
{
    /// <summary>
    /// Undefined is zero and so is the default value.
    /// </summary>
    Undefined,
    Available,
    Awaiting,
    Locking,
    /// <summary>
    /// Passed while one attempt per exam is enforced.
    /// </summary>
    NeedReschedule,
    /// <summary>
    /// Passed while one attempt per exam is not enforced.
    /// </summary>
    AlreadyPassed,
    /// <summary>
    /// Names the course list uses: a course open to an attempt, and a passed one.
    /// </summary>
    Allowed = Available,
    Passed = AlreadyPassed
}
