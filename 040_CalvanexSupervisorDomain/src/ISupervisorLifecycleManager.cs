/*
 * Declares running a supervisor and terminating it, with the option to leave Postgres running.
 */
using System.Threading.Tasks;

namespace Calvanex.Supervisor.Domain
{
    public interface ISupervisorLifecycleManager
    {
        Task RunAsync(ISupervisor supervisor);
        Task TerminateAsync(ISupervisor supervisor, bool keepPostgresRunning);
    }
}
