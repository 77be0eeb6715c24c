/*
 * Declares one operation that clears a temporary directory, and it extends no other interface.
 */
namespace Calvanex.Courses.Generation.Storage
{
    public interface ICourseSourcesInfoWithTempDirectory
    {
        void ClearTempDirectory();
    }
}
