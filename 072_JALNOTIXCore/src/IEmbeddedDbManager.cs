/*
 * Starts, stops and checks an embedded database; the retry count of IsStarted defaults to 3.
 */
namespace JALNOTIX.Core
{
    public interface IEmbeddedDbManager
    {
        bool Start( bool generateSchemaDb = true);
        void Stop();

        bool IsStarted( int retry = 3);
        void EnsureIsStarted();
    }
}
