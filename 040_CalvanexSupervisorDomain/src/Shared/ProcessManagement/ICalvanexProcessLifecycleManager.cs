using System.Diagnostics;

using Calvanex.Supervisor.Domain.Entities;

namespace Calvanex.Supervisor.Shared.ProcessManagement
{
    public interface ICalvanexProcessLifecycleManager
    {
        /// <summary>
        /// The started OS process, or null when it could not be started.
        /// </summary>
        Process Start(CalvanexProcess process);
        void Stop(CalvanexProcess process);
    }
}
