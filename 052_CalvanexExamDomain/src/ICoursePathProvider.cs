/*
 * Maps a course file name to a path string.
 */
namespace Calvanex.Exam.Domain;

public interface ICoursePathProvider
{
    string Get(string filename);
}
