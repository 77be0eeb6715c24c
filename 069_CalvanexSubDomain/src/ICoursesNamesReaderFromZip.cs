/*
 * Contract that returns the course names read from a zip archive.
 */
namespace Calvanex.Sub.Domain;

public interface ICoursesNamesReaderFromZip
{
    ICollection<string> FetchCourses();
}
