/*
 * Declares starting the database only if needed, waiting until it answers, and stopping it.
 */
namespace Calvanex.Supervisor.Shared.ProcessManagement
{
    public interface IPostgresLifecycleManager
    {
        void StartIfNeededAndEnsureIsStarted();
        void Stop();
    }
}
