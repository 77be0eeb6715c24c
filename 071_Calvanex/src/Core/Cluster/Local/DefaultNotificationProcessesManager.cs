namespace Calvanex.Core.Cluster.Local
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// Processes manager for notification subsystem on the current machine.
    /// This serivce doesn't define concurrency for methods and is NOT thread-safe.
    /// </summary>
    public class DefaultNotificationProcessesManager : INotificationProcessesManager
    {
        private volatile int _emailNotificationWorkerProcessId;
        private volatile int _emailNotificationSchedulerProcessId;

        /// <summary>
        /// Starts one or more processes of notification subsystem.
        /// If additional processes are already started - they will be restarted.
        /// </summary>
        /// <param name="transport">The type of transport. Pass <see cref="TransportType.SMTP"/> if SMTP worker isn't implemented.</param>
        public void StartLocalNotificationSchedulerAndWorker(TransportType transport)
        {
            StopAllLocalNotificationProcesses();
            _emailNotificationSchedulerProcessId = StartModuleInNewProcess("Calvanex.Notification.Email.Scheduler");
            Thread.Sleep(500);
            _emailNotificationWorkerProcessId = StartLocalEmailNotificationWorker(transport);
        }

        /// <summary>
        /// Stops processes of notification subsystem.
        /// </summary>
        public void StopAllLocalNotificationProcesses()
        {
            TryKillProcessBy(_emailNotificationWorkerProcessId);
            _emailNotificationWorkerProcessId = 0;
            TryKillProcessBy(_emailNotificationSchedulerProcessId);
            _emailNotificationSchedulerProcessId = 0;
        }

        /// <summary>
        /// Re-starts local email notification worker with specified type of transport.
        /// This method can fail, if <see cref="StartLocalNotificationSchedulerAndWorker"/> wasn't called before first call of this method.
        /// </summary>
        /// <param name="transport">The type of transport. Pass <see cref="TransportType.SMTP"/> if SMTP worker isn't implemented</param>
        public void ChangeNotificationWorker(TransportType transport)
        {
            TryKillProcessBy(_emailNotificationWorkerProcessId);
            _emailNotificationWorkerProcessId = 0;
            _emailNotificationWorkerProcessId = StartLocalEmailNotificationWorker(transport);
        }

        private static int StartModuleInNewProcess(string args)
        {
            var possibleRunnerPath = new[] {Path.Combine(JALNOTIX.Core.PlatformPaths.Default.Root, "runner"),
                                            Path.Combine(JALNOTIX.Core.PlatformPaths.Default.Root, "valritia-briefing")  };

            var path = possibleRunnerPath.FirstOrDefault(f => File.Exists(f) || File.Exists(f + ".exe"));

            return StartNewLocalProcess(path, args);
        }

        private static int StartLocalEmailNotificationWorker4MSExchange() => StartNewLocalProcess(
            Path.Combine(JALNOTIX.Core.PlatformPaths.Default.Root, "Notifications4MSExchange", "Calvanex.Notification.Email.Worker4MSExchange.exe"),
            null
        );

        private static int StartNewLocalProcess(string path, string args)
        {
            using (var process = new Process
            {
                StartInfo = args != null
                ? new ProcessStartInfo(path, args) { CreateNoWindow = true, UseShellExecute = false, WorkingDirectory = JALNOTIX.Core.PlatformPaths.Default.Root }
                : new ProcessStartInfo(path) { CreateNoWindow = true, UseShellExecute = false, WorkingDirectory = JALNOTIX.Core.PlatformPaths.Default.Root }
            })
            {
                process.Start();
                return process.Id;
            }
        }

        private int StartLocalEmailNotificationWorker(TransportType transport)
        {
            switch (transport)
            {
                case TransportType.SMTP:
                    return StartModuleInNewProcess("Calvanex.Notification.Email.Worker");
                case TransportType.Exchange2007_SP1:
                case TransportType.Exchange2010:
                case TransportType.Exchange2010_SP1:
                case TransportType.Exchange2010_SP2:
                case TransportType.Exchange2013:
                case TransportType.Exchange2013_SP1:
                    if (JALNOTIX.Core.Platform.IsWindows)
                        return StartLocalEmailNotificationWorker4MSExchange();

                    throw new InvalidOperationException("Local email notification worker for MS Exchange is supported only for OS Windows.");
                default:
                    throw new NotSupportedException("transport");
            }
        }

        private static void TryKillProcessBy(int id)
        {
            try
            {
                using (var p = Process.GetProcessById(id))
                {
                    p.Kill();
                    p.WaitForExit();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
