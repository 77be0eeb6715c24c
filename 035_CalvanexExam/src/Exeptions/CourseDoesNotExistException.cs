/*
 * Reports a nonexistent course as a FileNotFoundException whose message names the course.
 */
using System.IO;

namespace Calvanex.Exam.Exeptions;

public class CourseDoesNotExistException : FileNotFoundException
{
    public CourseDoesNotExistException(string courseName) : base($"Курс с именем &quot;{courseName}&quot; не существует.")
    {
    }
}
