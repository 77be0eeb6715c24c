/*
 * Starts, stops and checks an embedded database, and Start can skip schema generation or policy
 * marks.
 */
namespace JALNOTIX.Core
{
    public interface IEmbededDbManager
    {
        void Start(bool generateSchemaDb = true, bool insertPolicyMarks = true);
        void Stop();

        bool IsStarted();
        void EnsureIsStarted();
    }
}
