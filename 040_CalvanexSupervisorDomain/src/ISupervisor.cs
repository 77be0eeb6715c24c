/*
 * Declares the supervisor's operations. It starts a collection of processes within a total quota
 * and terminates them. It pauses, resumes, starts, stops or checks the liveness of one process,
 * which it finds by name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Calvanex.Supervisor.Domain.Entities;
using Calvanex.Supervisor.Domain.Repositories;

namespace Calvanex.Supervisor.Domain
{
    public interface ISupervisor
    {
        void Start(ICollection<CalvanexProcess> processes, int totalQuota);
        void Terminate();
        Task PauseAsync(string process);
        Task ResumeAsync(string process);
        Task StartAsync(string process, IReadOnlyEntityRepository<CalvanexProcess> repository);
        Task StopAsync(string process);
        ICollection<CalvanexProcess> GetSupervisedProcesses();
        bool IsAlive(string process);
    }
}
