/*
 * Three parameterless exceptions with fixed messages: an update already running, more courses than
 * the subscription allows, and an archive with neither a catalog file nor courses.
 */
namespace Calvanex.Sub.Domain.Exceptions;

public class CoursesUpdateAlreadyStartedException : Exception
{
    public CoursesUpdateAlreadyStartedException() : base("Courses update has already started")
    {
    }
}

public class CoursesLimitOverflowException : Exception
{
    public CoursesLimitOverflowException() : base("Courses count more than available by subscription")
    {
    }
}

public class ArchiveContentsWrongException : Exception
{
    public ArchiveContentsWrongException() : base("Catalog file and courses were not found")
    {
    }
}
