/*
 * Loads a CachedCourse asynchronously by its file name.
 */
namespace Calvanex.Exam.Domain;

public interface ICachedCourseProvider
{
    Task<CachedCourse> GetAsync(string filename);
}
