using System;
using System.Diagnostics;
using System.Threading;

using Calvanex.Supervisor.Shared.ProcessManagement;

namespace Calvanex.Supervisor.Domain.Entities
{
    /// <summary>
    /// A node of the cluster (a row of the Nodes table) and the OS process that runs it.
    /// Two processes are equal when their names are equal: the supervisor keys nodes by name.
    /// </summary>
    public class CalvanexProcess
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int Port { get; set; }
        public int? ProxyPort { get; set; }
        public string Params { get; set; }
        public string Settings { get; set; }
        public string ActivationKey { get; set; }
        public string DistributionLabel { get; set; }
        public int? Quota { get; set; }
        public bool IsDeleted { get; set; }

        public string Type { get; set; }
        public Process Process { get; set; }
        public bool IsPaused { get; set; }
        public DateTime LastStarted { get; set; }

        /// <summary>
        /// Guards the node while it is pinged, restarted, paused, resumed or stopped.
        /// </summary>
        public SemaphoreSlim Sync { get; } = new SemaphoreSlim(1, 1);

        /// <summary>
        /// A start that produced no OS process keeps the previous one (null on the first start).
        /// </summary>
        public void Start(ICalvanexProcessLifecycleManager lifecycleManager)
        {
            Process = lifecycleManager.Start(this) ?? Process;
            LastStarted = DateTime.UtcNow;
        }

        public void Stop(ICalvanexProcessLifecycleManager lifecycleManager)
        {
            lifecycleManager.Stop(this);
        }

        public override bool Equals(object obj) => obj is CalvanexProcess other && other.Name == Name;

        public override int GetHashCode() => Name?.GetHashCode() ?? 0;
    }
}
