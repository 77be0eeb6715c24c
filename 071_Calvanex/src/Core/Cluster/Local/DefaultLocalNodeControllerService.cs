/*
 * Runs this machine's nodes as child processes and drives external runner-tool commands for
 * materials, backups and restore. Each started process is tracked in one concurrent map keyed by
 * node, and start, stop, liveness checks and bulk restarts all read or change that map. Restart,
 * materials update and restore all follow one pattern: stop the proxy server, stop every node, do
 * the work, then start the nodes again and reapply the proxy configuration. Notification calls go
 * to the notification manager, and any exception they throw comes back as a failed result.
 */
namespace Calvanex.Core.Cluster.Local
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Calvanex.ProxyServer.Contracts;
    using JALNOTIX.Core.Services;
    using JALNOTIX.Core;

    /// <summary>
    /// Default local node controller service implementation.
    /// </summary>
    /// <remarks>
    /// All methods of the class are thread-safe.
    /// </remarks>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class DefaultLocalNodeControllerService : ILocalNodeControllerService
    {
        /// <summary>
        /// Shared by all instances; it picks the first dotted numeric triple from a version file,
        /// so "Calvanex 3.12.4 build" yields "3.12.4".
        /// </summary>
        static Regex _versionRegex = new Regex(@"\d+\.\d+\.\d+");
        private readonly ILocalNodeStartupRegistry _nodesRegistry;
        private readonly ILocalNodeAvailabilityChecker _aliveChecker;
        private readonly ILocalNodeProcessManager _processManager;
        private readonly INotificationProcessesManager _notificationProcessesManager;
        /// <summary>
        /// Holds the process started for each node. The comparer treats two keys as equal when they
        /// have the same runtime type and names that match ignoring case, so "Node1" and "node1"
        /// share one entry.
        /// </summary>
        private readonly ConcurrentDictionary<NodeInfo, Process> _runningNodes;
        private IProxyServerManager _proxyServerManager;
        private string _runnerPath;
        /// <summary>
        /// The same file name is read at the platform root and inside a backup folder, so both
        /// versions can be compared.
        /// </summary>
        private readonly string _versionFileName = "Calvanex.version";

        /// <summary>
        /// Initializes a new instance of <see cref="DefaultLocalNodeControllerService"></see> class.
        /// </summary>
        /// <param name="nodesRegistry">The nodes registry.</param>
        /// <param name="aliveChecker">The availability checker.</param>
        /// <param name="processManager">The process manager.</param>
        /// <param name="notificationProcessesManager"></param>
        public DefaultLocalNodeControllerService(ILocalNodeStartupRegistry nodesRegistry,
                                                ILocalNodeAvailabilityChecker aliveChecker,
                                                ILocalNodeProcessManager processManager,
                                                INotificationProcessesManager notificationProcessesManager, 
                                                IProxyServerManager proxyServerManager)
        {
            _nodesRegistry = nodesRegistry;
            _aliveChecker = aliveChecker;
            _processManager = processManager;
            _proxyServerManager = proxyServerManager;
            _notificationProcessesManager = notificationProcessesManager;
            _runningNodes = new ConcurrentDictionary<NodeInfo, Process>(new LocalNodeInfoEqualityComparer());
            // There are two candidate runner locations, checked in this order.
            var possibleRunnerPath = new[] {Path.Combine(PlatformPaths.Default.Root, "runner"),
                                            Path.Combine(PlatformPaths.Default.Root, "valritia-briefing")  };
            // Takes the first candidate that exists either as given or with ".exe" added, and is
            // null when neither exists. Every runner command below starts this path.
            _runnerPath = possibleRunnerPath.FirstOrDefault(f => File.Exists(f) || File.Exists(f + ".exe"));
        }

        /// <summary>
        /// Determines whether node is alive.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>true if node is alive; otherwise, false.</returns>
        protected virtual bool IsAlive(NodeInfo node)
        {
            Process process;
            // A node without a tracked process counts as dead, and the checker is not asked.
            if (!_runningNodes.TryGetValue(node, out process))
                return false;

            return _aliveChecker.Check(node, process);
        }

        /// <summary>
        /// Starts all nodes.
        /// </summary>
        public void StartAllNodes()
        {
            var allNodes = _nodesRegistry.AllNodes.Values;
            foreach (var node in allNodes)
            {
                Process newProcess;
                try
                {
                    // A node whose process cannot be created is skipped without a trace, so one
                    // bad node does not stop the others from starting.
                    newProcess = _processManager.CreateProcess(node);
                }
                catch
                {
                    continue;
                }

                // TryAdd fails when the node is already tracked, which keeps a second process from
                // starting for a running node.
                if (_runningNodes.TryAdd(node, newProcess))
                {
                    try
                    {
                        // The entry is added before Start is called, so a process that fails to
                        // start, by returning false or by throwing, is removed again and the map
                        // never keeps a node that did not launch.
                        if (!newProcess.Start())
                            _runningNodes.TryRemove(node, out newProcess);
                    }
                    catch
                    {
                        _runningNodes.TryRemove(node, out newProcess);
                    }
                }
            }
        }

        /// <summary>
        /// Stops all nodes.
        /// </summary>
        public void StopAllNodes()
        {
            // Keys is a snapshot. TryRemove lets only one caller win for each node, so two
            // concurrent stops never finalize the same process twice.
            foreach (var node in _runningNodes.Keys)
            {
                Process process;
                if (_runningNodes.TryRemove(node, out process))
                    _processManager.Finalize(node, process);
            }
        }

        /// <summary>
        /// Gets information about registered nodes.
        /// </summary>
        /// <returns>The array of <see cref="LocalNodeStateInfo"/> instances.</returns>
        public LocalNodeStateInfo[] GetAllNodes()
        {
            var nodes = _nodesRegistry.AllNodes.Values.ToList();
            var states = new LocalNodeStateInfo[nodes.Count];

            // Liveness checks run in parallel. Each iteration writes only its own slot, so the
            // array needs no lock, and its order matches the list taken from the registry.
            Parallel.For(0, nodes.Count, i =>
                {
                    var node = nodes[i];
                    states[i] = new LocalNodeStateInfo { Node = node, IsAlive = IsAlive(node) };
                });

            return states;
        }

        /// <summary>
        /// Gets running nodes.
        /// </summary>
        /// <returns>The array of nodes being running.</returns>
        public NodeInfo[] GetRunningNodes()
        {
            return _runningNodes.Keys.ToArray();
        }

        /// <summary>
        /// Starts node.
        /// </summary>
        /// <param name="node">The name of node.</param>
        /// <returns>The operation result.</returns>
        public LocalNodeResult Start(string node)
        {
            NodeInfo nodeInfo;
            if (!_nodesRegistry.AllNodes.TryGetValue(node, out nodeInfo))
                return new LocalNodeResult { IsSuccessful = false, Message = "No such node " + node };

            Process nodeProcess;
            // A tracked process that the checker reports dead is untracked and finalized, which
            // frees the slot for the new process below.
            if (_runningNodes.TryGetValue(nodeInfo, out nodeProcess)
                && !_aliveChecker.Check(nodeInfo, nodeProcess)
                && _runningNodes.TryRemove(nodeInfo, out nodeProcess))
            {
                _processManager.Finalize(nodeInfo, nodeProcess);
            }

            try
            {
                nodeProcess = _processManager.CreateProcess(nodeInfo);
            }
            catch (Exception exception)
            {
                // Creation errors come back as a failed result carrying the full exception text.
                return new LocalNodeResult { IsSuccessful = false, Message = exception.ToString() };
            }

            // When the node is still tracked with a live process, TryAdd fails and the method
            // reports success without starting another process.
            if (_runningNodes.TryAdd(nodeInfo, nodeProcess))
            {
                bool started;
                try
                {
                    started = nodeProcess.Start();
                }
                catch
                {
                    _runningNodes.TryRemove(nodeInfo, out nodeProcess);
                    // An exception from Start propagates to the caller after the node is
                    // untracked. Only a false return value becomes a failed result.
                    throw;
                }
                if (!started)
                {
                    _runningNodes.TryRemove(nodeInfo, out nodeProcess);
                    return new LocalNodeResult { IsSuccessful = false, Message = "Failed to start process " + nodeInfo.Name };
                }
            }

            return new LocalNodeResult { IsSuccessful = true };
        }

        /// <summary>
        /// Stops node.
        /// </summary>
        /// <param name="node">The name of node.</param>
        /// <returns>The operation result.</returns>
        public LocalNodeResult Stop(string node)
        {
            NodeInfo nodeInfo;
            if (!_nodesRegistry.AllNodes.TryGetValue(node, out nodeInfo))
                return new LocalNodeResult { IsSuccessful = false, Message = "No such node " + node };

            Process process;
            // Only a tracked node can be stopped. A node in the registry that has no process gives
            // a "not running" failure.
            if (_runningNodes.TryRemove(nodeInfo, out process))
                _processManager.Finalize(nodeInfo, process);
            else
                return new LocalNodeResult { IsSuccessful = false, Message = "Node not running " + node };

            return new LocalNodeResult { IsSuccessful = true };
        }
        /// <summary>
        /// Restart nodes.
        /// </summary>
        /// <returns>The operation result.</returns>
        public LocalNodeResult Restart()
        {
            // The proxy stops before the nodes and gets its configuration back only after they are
            // stopped, and the nodes then start again.
            _proxyServerManager.ProxyServer.Stop(false);
            StopAllNodes();
            _proxyServerManager.ApplyProxyServerConfig();
            StartAllNodes();
            return new LocalNodeResult { IsSuccessful = true };
        }
        /// <summary>
        /// Updates node info
        /// </summary>
        /// <param name="node">info about node port.</param>
        /// <returns>The operation result.</returns>
        public LocalNodeResult UpdateNodeInfo(LocalNodeInfo node)
        {
            try
            {
                // Any registry error is reported with its message only, not the full exception
                // text that CreateResult returns.
                _nodesRegistry.Update(node);
            }
            catch (Exception ex)
            {
                return new LocalNodeResult { IsSuccessful = false, Message = ex.Message };
            }
            return new LocalNodeResult { IsSuccessful = true };
        }
        /// <summary>
        /// Updates materials
        /// </summary>
        /// <returns>The operation result.</returns>
        public LocalNodeResult UpdateMaterials()
        {
            _proxyServerManager.ProxyServer.Stop(false);
            StopAllNodes();
            // The runner blocks this call until it exits. Its exit code is not checked, so the
            // result is always success.
            var arguments = string.Format("Update /moduleName:Calvanex /provider:PostgreSql");
            using (var process = Process.Start(new ProcessStartInfo(_runnerPath, arguments)))
                process.WaitForExit();
            // Nodes start before the proxy configuration is applied again, the reverse of
            // Restart's order.
            StartAllNodes();
            _proxyServerManager.ApplyProxyServerConfig();
            return new LocalNodeResult { IsSuccessful = true };
        }
        /// <summary>
        /// Creates backup folder with Materials
        /// </summary>
        /// <returns>The operation result.</returns>
        public LocalNodeResult CreateBackup(bool IsBackupMaterials)
        {
            var arguments = string.Format("UtilityModules.Backup /create:create /isBackupMaterial:{0} /initFromUI:true", IsBackupMaterials);
            using (var process = Process.Start(new ProcessStartInfo(_runnerPath, arguments)))
            {
                process.WaitForExit();
                // A nonzero runner exit code becomes a failed result that includes the code.
                if (process.ExitCode != 0)
                    return new LocalNodeResult { IsSuccessful = false, Message = "Backup failed with exit code " + process.ExitCode };
            }
            return new LocalNodeResult { IsSuccessful = true };
        }

        /// <summary>
        /// Restore backup
        /// </summary>
        /// <param name="selectedBackup">Folder name with backup</param>
        public LocalNodeResult RestoreBackup(string selectedBackup)
        {
            var currentVersionFile = Path.Combine(PlatformPaths.Default.Root, _versionFileName);
            // Both version files must exist. A missing file throws out of this method rather than
            // returning a failed result.
            var currentVersionStr = File.ReadAllText(currentVersionFile);
            var currentVersionMatch = _versionRegex.Match(currentVersionStr);

            var backupRoot = CalvanexPaths.Default.Backup;
            // An empty or null backup root resolves against the current directory.
            var backupRootFull = Path.GetFullPath(string.IsNullOrEmpty(backupRoot) ? "." : backupRoot);
            var backupFolderFull = Path.GetFullPath(Path.Combine(backupRootFull, selectedBackup));
            // The resolved folder must sit below the backup root. For example, root "C:\B" accepts
            // "snap1" ("C:\B\snap1") but rejects "..\x" and "C:\B2\snap". An empty name resolves
            // to the root itself and is rejected.
            if (!IsInsideFolder(backupRootFull, backupFolderFull))
            {
                return new LocalNodeResult { IsSuccessful = false, Message = "No such backup " + selectedBackup };
            }

            var snapshotVersionFile = Path.Combine(backupFolderFull, _versionFileName);
            var snapshotVersionStr = File.ReadAllText(snapshotVersionFile);
            var snapshotVersionMatch = _versionRegex.Match(snapshotVersionStr);

            // Restoring a snapshot newer than the running version is refused, and the result
            // carries no message.
            if (VersionNumberComparer.Compare(snapshotVersionMatch.Value, currentVersionMatch.Value) > 0)
            {
                return new LocalNodeResult { IsSuccessful = false };
            }

            // The restore runs on a long-running background task, so this method returns success
            // before any work is done. Restore and migration failures never reach the caller.
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                    // Waits two seconds before stopping the proxy and nodes, so this call's reply
                    // goes out before the services stop.
                    TaskDelay.Delay(2000).Wait();
                    _proxyServerManager.ProxyServer.Stop(false);
                    StopAllNodes();
                    // Quotes are removed from the folder name so it cannot end the quoted argument
                    // early.
                    var args = string.Format("UtilityModules.Backup /restore: /folderName:\"{0}\"", selectedBackup.Replace("\"", ""));
                    using (var restoreProcess = Process.Start(new ProcessStartInfo(_runnerPath, args)))
                        restoreProcess.WaitForExit();
                    // Picks policies whose starting version is at or above the snapshot's version.
                    // A 2.1.0 snapshot takes policies from 2.1.0 onward.
                    var migrationInfos = UpdatePolies.PolicyList.Where(p => VersionNumberComparer.Compare(p.CurrentVersion, snapshotVersionMatch.Value) >= 0).ToList();
                    //Data migration only after the blank node migration! Because there can be no system tables
                    migrationInfos.Sort();
                    foreach (var migrationInfo in migrationInfos)
                    {
                        // Target versions that contain "RNB" after their first character are
                        // skipped.
                        if (migrationInfo.TargetVersion.IndexOf("RNB") > 0)
                            continue;
                        args = string.Format("UtilityModules.Update /policy:\"{0}=>{1}\" {2}", migrationInfo.CurrentVersion, migrationInfo.TargetVersion, migrationInfo.Args);
                        using (var p = Process.Start(new ProcessStartInfo(_runnerPath, args)))
                            p.WaitForExit();
                    }
                    // Reads the default node's port again from the restored database before the
                    // nodes start.
                    _nodesRegistry.UpdateNodePortFromDB(Platform.DefaultNodeName);
                    StartAllNodes();
                    _proxyServerManager.ApplyProxyServerConfig();
                    // Waits ten seconds after startup before the runner clears the flag.
                    System.Threading.Thread.Sleep(10000);
                    args = string.Format("UtilityModules.Backup /resetflag:");
                    using (var rp = Process.Start(new ProcessStartInfo(_runnerPath, args)))
                        rp.WaitForExit();
                    }
                    catch
                    {
                        // After any failure, the nodes and proxy are brought back up so the
                        // machine is not left stopped. Nothing is reported.
                        StartAllNodes();
                        _proxyServerManager.ApplyProxyServerConfig();
                    }
                }, TaskCreationOptions.LongRunning);
            return new LocalNodeResult { IsSuccessful = true };
        }

        /// <summary>
        /// Starts one or more processes of notification subsystem.
        /// If additional processes are already started - they will be restarted.
        /// </summary>
        /// <param name="transport">The type of transport. Pass <see cref="TransportType.SMTP"/> if SMTP worker isn't implemented.</param>
        /// <returns>The operation result.</returns>
        public LocalNodeResult StartLocalNotificationSchedulerAndWorker(TransportType transport) => CreateResult(() =>
            _notificationProcessesManager.StartLocalNotificationSchedulerAndWorker(transport)
        );

        /// <summary>
        /// Stops processes of notification subsystem.
        /// </summary>
        /// <returns>The operation result.</returns>
        public LocalNodeResult StopAllLocalNotificationProcesses() => CreateResult(() => {
            _notificationProcessesManager.StopAllLocalNotificationProcesses();
        });
        /// <summary>
        /// Stops processes of notification subsystem.
        /// </summary>
        /// <param name="transport">The type of transport. Pass <see cref="TransportType.SMTP"/> if SMTP worker isn't implemented.</param>
        /// <returns>The operation result.</returns>
        public LocalNodeResult ChangeNotificationWorker(TransportType transport) => CreateResult(() =>
            _notificationProcessesManager.ChangeNotificationWorker(transport)
        );

        /// <summary>
        /// Remove oldest backups
        /// </summary>
        public LocalNodeResult RemoveBackups()
        {
            // The runner's exit code is not checked, so the result is always success.
            var arguments = string.Format("UtilityModules.Backup /remove:");
            using (var process = Process.Start(new ProcessStartInfo(_runnerPath, arguments)))
                process.WaitForExit();
            return new LocalNodeResult { IsSuccessful = true };
        }

        /// <summary>
        /// Appends a separator before the prefix test so that sibling folders sharing a name prefix
        /// are not matched. The match ignores case.
        /// </summary>
        private static bool IsInsideFolder(string root, string path)
        {
            var separator = Path.DirectorySeparatorChar.ToString();
            var prefix = root.EndsWith(separator) ? root : root + separator;
            return path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Turns any exception from the action into a failed result holding the full exception
        /// text. Otherwise it reports success.
        /// </summary>
        private static LocalNodeResult CreateResult(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                return new LocalNodeResult { IsSuccessful = false, Message = exception.ToString() };
            }

            return new LocalNodeResult { IsSuccessful = true };
        }
    }
}
