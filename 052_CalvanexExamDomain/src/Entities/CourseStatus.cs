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
    /// Failed today: the course waits for another day.
    /// </summary>
    NeedReschedule,
    /// <summary>
    /// Failed today while one attempt a day is not enforced.
    /// </summary>
    AlreadyPassed,
    /// <summary>
    /// Names the course list uses: a course open to an attempt, and a passed one.
    /// </summary>
    Allowed = Available,
    Passed = Awaiting
}
