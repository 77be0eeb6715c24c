/*
 * Keeps a set of node processes running. Start launches every node that passes the activation-key
 * and quota checks and records those that got an OS process in a name-keyed dictionary, then
 * starts a watchdog loop and, if configured, a Postgres activity loop. The watchdog pings each
 * node's local endpoint and stops and restarts one that fails, restarting nginx after it when a
 * proxy is used. Per-node Sync semaphores serialise the watchdog, pause, resume, stop and
 * Terminate on the same node. Start must come before Terminate, which uses the token source and
 * event Start creates.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Calvanex.Supervisor.Domain.Entities;
using Calvanex.Supervisor.Domain.Extensions;
using Calvanex.Supervisor.Shared;
using Calvanex.Supervisor.Shared.ProcessManagement;

using Microsoft.Extensions.Logging;

using Calvanex.Supervisor.Domain.ValueObjects;
using Calvanex.Supervisor.Domain.Providers;
using Calvanex.Supervisor.Domain.Repositories;

namespace Calvanex.Supervisor.Domain.Implementations
{
    public class DefaultSupervisor : ISupervisor
    {
        /// <summary>
        /// Name of the mandatory default node; its activation key is the root key other nodes must
        /// match, and it is exempt from the quota check in StartAsync.
        /// </summary>
        private const string DefaultNodeName = "(default)";
        /// <summary>
        /// Interval of the Postgres activity loop: 120000 ms is two minutes.
        /// </summary>
        private const int PgLogIntervalInMilliseconds = 120000;

        private readonly IPgActiveRepository _pgStatActivityRepository;
        private readonly ICustomNodeActivationKeyInfoProvider _customNodeActivationKeyInfoProvider;
        /// <summary>
        /// Supervised nodes by name; only nodes that produced an OS process are added, and TryAdd
        /// keeps one entry per name.
        /// </summary>
        private readonly ConcurrentDictionary<string, CalvanexProcess> _processes = new ConcurrentDictionary<string, CalvanexProcess>();
        private readonly ICalvanexProcessLifecycleManager _calvanexProcessLifecycleManager;
        private readonly INginxLifecycleManager _nginxLifecycleManager;
        private readonly INginxSettingsProvider _nginxSettingsProvider;
        /// <summary>
        /// Created by each Start and cancelled by Terminate, which then drops it.
        /// </summary>
        private volatile CancellationTokenSource _cancellationTokenSource;
        private readonly IAvailabilityChecker _availabilityChecker;
        private readonly ISupervisorConfiguration _configuration;
        /// <summary>
        /// Sleep timer shared by both loops; an AutoResetEvent releases one waiter per Set, so when
        /// Terminate sets it once the other loop sees the cancellation when its own wait times out.
        /// </summary>
        private volatile AutoResetEvent _watchdogDelayEvent;
        /// <summary>
        /// Total quota the supervised nodes may use; -1 means no limit in QuotaIsNotExceeded and
        /// IsValid, and Terminate resets it to 0.
        /// </summary>
        private volatile int _totalQuota;
        private readonly ILogger _log;

        public DefaultSupervisor(ICustomNodeActivationKeyInfoProvider customNodeActivationKeyInfoProvider, 
                                                       ICalvanexProcessLifecycleManager calvanexProcessLifecycleManager,
                                                       INginxLifecycleManager nginxLifecycleManager, INginxSettingsProvider nginxSettingsProvider,
                                                       IAvailabilityChecker availabilityChecker, ISupervisorConfiguration configuration, ILogger log,
                                                       IPgActiveRepository pgStatActivityRepository)
        {
            _customNodeActivationKeyInfoProvider = customNodeActivationKeyInfoProvider;
            _calvanexProcessLifecycleManager = calvanexProcessLifecycleManager;
            _nginxLifecycleManager = nginxLifecycleManager;
            _nginxSettingsProvider = nginxSettingsProvider;
            _availabilityChecker = availabilityChecker;
            _configuration = configuration;
            _log = log;
            _pgStatActivityRepository = pgStatActivityRepository;
        }

        public void Start(ICollection<CalvanexProcess> processes, int totalQuota)
        {
            // Stored before validation because IsValid and QuotaIsNotExceeded read it.
            _totalQuota = totalQuota;
            _watchdogDelayEvent = new AutoResetEvent(false);
            _cancellationTokenSource = new CancellationTokenSource();
            
            // The default node must be present; its activation key becomes the root key every
            // custom node's key info must name.
            CalvanexProcess defaultNodeProcess = processes.FirstOrDefault(e => e.Name == DefaultNodeName);

            if (defaultNodeProcess == null)
            {
                throw new Exception("Default node doesn't exist in cluster.");
            }
            
            // Where is evaluated lazily as the loop adds nodes, so quota is claimed in collection
            // order: with a total of 5, two nodes of quota 3 admit the first and reject the
            // second, which sees 3 + 3 = 6.
            foreach (CalvanexProcess process in processes.Where(e => IsValid(e, defaultNodeProcess.ActivationKey ?? "")))
            {
                process.Start(_calvanexProcessLifecycleManager);

                // A node whose start yielded no OS process is left unsupervised and never pinged.
                if (process.Process != null)
                {
                    _processes.TryAdd(process.Name, process);
                }
            }

            // The loops get this start's token and event, so a later Terminate or Start does not
            // change what they wait on.
            CancellationToken cancellationToken = _cancellationTokenSource.Token;
            AutoResetEvent watchdogDelayEvent = _watchdogDelayEvent;

            Task.Factory.StartNew(() => WatchAsync(cancellationToken, watchdogDelayEvent), cancellationToken, TaskCreationOptions.LongRunning,
                                  TaskScheduler.Default);
            
            if (_configuration.ResolvePgActivityLogging)
            {
                Task.Factory.StartNew(() => PgActivityLoggingAsync(cancellationToken, watchdogDelayEvent), cancellationToken, TaskCreationOptions.LongRunning,
                                      TaskScheduler.Default);
            }
        }
        
        public void Terminate()
        {
            // Cancelling before the Set lets the woken loop see the request and exit instead of
            // starting another round.
            _cancellationTokenSource.Cancel();
            _watchdogDelayEvent.Set();
            
            // The snapshot is taken and the dictionary cleared first, so calls by name made during
            // the stops find no node.
            List<CalvanexProcess> processes = _processes.Values.ToList();

            _processes.Clear();

            foreach (CalvanexProcess process in processes)
            {
                // Sync makes the stop wait for any restart of this node that is in progress.
                process.Sync.Wait();

                process.Stop(_calvanexProcessLifecycleManager);

                process.Sync.Release();
            }

            _totalQuota = 0;
            
            // Start must run again before another Terminate, since the token source is dropped
            // here.
            _cancellationTokenSource = null;
        }

        /// <summary>
        /// Paused nodes stay supervised but the watchdog skips them; an unknown name is ignored.
        /// </summary>
        public async Task PauseAsync(string process)
        {
            if (!_processes.TryGetValue(process, out CalvanexProcess processForPause))
            {
                return;
            }

            // Waiting on Sync means the flag changes only between watchdog checks, never during a
            // ping or restart of this node.
            await processForPause.Sync.WaitAsync();

                processForPause.IsPaused = true;
            
            processForPause.Sync.Release();
            
            _log.LogWarning($"Node [{processForPause.Id}, {processForPause.Name}, {processForPause.Port}] has been paused...");
        }
        
        /// <summary>
        /// After resuming, the next watchdog round pings the node again unless it started within
        /// the after-restart interval.
        /// </summary>
        public async Task ResumeAsync(string process)
        {
            if (!_processes.TryGetValue(process, out CalvanexProcess processForResume))
            {
                return;
            }

            await processForResume.Sync.WaitAsync();
            
                processForResume.IsPaused = false;
            
            processForResume.Sync.Release();
            
            _log.LogWarning($"Node [{processForResume.Id}, {processForResume.Name}, {processForResume.Port}] has been resumed...");
        }

        /// <summary>
        /// Starts one stored node by name on a running supervisor; the quota test below is the only
        /// check applied to the node.
        /// </summary>
        public async Task StartAsync(string process, IReadOnlyEntityRepository<CalvanexProcess> repository)
        {
            if (_processes.ContainsKey(process))
            {
                throw new Exception($"Process [{process}] has already activated and started.");
            }

            CalvanexProcess newProcess = (await repository.GetAllAsync()).FirstOrDefault(e => e.Name == process);
            
            if (newProcess == null)
            {
                throw new Exception($"Process [{process}] doesn't exist in cluster. Please create a node by using UI.");
            }
            
            // The default node and microservice nodes skip the quota check; with a total of 10 and
            // supervised quotas 4 and 3, a node of quota 4 is refused as 11 > 10.
            if (newProcess.Name != DefaultNodeName && !QuotaIsNotExceeded(newProcess) && !(newProcess is CalvanexMicroserviceProcess))
            {
                throw new Exception($"Failed to activate and start node [{newProcess.Id}, {newProcess.Name}, {newProcess.Port}]: could not request quota....");
            }
            
            newProcess.Start(_calvanexProcessLifecycleManager);

            // As in Start, a node whose start produced no OS process is not supervised.
            if (newProcess.Process == null)
            {
                throw new Exception($"Failed to start node [{newProcess.Id}, {newProcess.Name}, {newProcess.Port}]: no process has been started.");
            }

            // TryAdd can lose to a concurrent StartAsync of the same name after the ContainsKey
            // test; the node just started is then stopped so no untracked process remains.
            if (!_processes.TryAdd(newProcess.Name, newProcess))
            {
                newProcess.Stop(_calvanexProcessLifecycleManager);

                throw new Exception($"Process [{process}] has already activated and started.");
            }
            
            _log.LogWarning($"Node [{newProcess.Id}, {newProcess.Name}, {newProcess.Port}] has been activated and started...");
        }

        public async Task StopAsync(string process)
        {
            // Removing first keeps the node out of the watchdog's next rounds; an unknown name is
            // ignored.
            if (!_processes.TryRemove(process, out CalvanexProcess processForStop))
            {
                return;
            }

            // Sync makes the stop wait for any ping or restart of this node in progress.
            await processForStop.Sync.WaitAsync();
            
                processForStop.Stop(_calvanexProcessLifecycleManager);
            
            processForStop.Sync.Release();
            
            _log.LogWarning($"Node [{processForStop.Id}, {processForStop.Name}, {processForStop.Port}] has been deactivated and stopped...");
        }
        
        /// <summary>
        /// Lists supervised nodes whose OS process has not exited; exited ones are filtered out
        /// here but not removed from the dictionary.
        /// </summary>
        public ICollection<CalvanexProcess> GetSupervisedProcesses()
        {
            return _processes
                  .Select(e => e.Value)
                  .Where(p => !p.Process.HasExited).ToList();
        }
        
        /// <summary>
        /// True only for a supervised name whose OS process is still running.
        /// </summary>
        public bool IsAlive(string process)
        {
            return _processes.TryGetValue(process, out CalvanexProcess aliveProcess) && !aliveProcess.Process.HasExited;
        }

        /// <summary>
        /// Sums the quotas of supervised nodes that have one and adds the candidate's; -1 means
        /// unlimited. A candidate with no quota makes the sum null and the lifted comparison false,
        /// so it is refused under a limit.
        /// </summary>
        private bool QuotaIsNotExceeded(CalvanexProcess process)
        {
            if (_totalQuota != -1)
            {
                int? currentTotalQuota = _processes.Select(e => e.Value).Where(e => e.Quota.HasValue).Sum(n => n.Quota) + process.Quota;

                return currentTotalQuota <= _totalQuota;
            }

            return true;
        }

        /// <summary>
        /// Decides whether Start launches a node: a microservice needs only a positive port, the
        /// default node always passes, and a custom node needs an activation key whose resolved
        /// info names the given root key.
        /// </summary>
        private bool IsValid(CalvanexProcess process, string rootActivationKey)
        {
            if (process is CalvanexMicroserviceProcess)
            {
                return process.Port > 0;
            }
            
            if (process.Name == DefaultNodeName)
            {
                return true;
            }
            
            if (string.IsNullOrWhiteSpace(process.ActivationKey))
            {
                return false;
            }

            CustomNodeActivationKeyInfo customNodeActivationKeyInfo = _customNodeActivationKeyInfoProvider.Get(process.ActivationKey);
            
            string processRootActivationKey = customNodeActivationKeyInfo?.RootActivationKey ?? "";

            // With no quota limit a matching root key is enough; the name and quota in the key
            // info are not compared.
            if (_totalQuota == -1 && 
                processRootActivationKey == rootActivationKey)
            {
                return true;
            }
            
            // Under a limit the key info must also carry the node's exact name and quota, and that
            // quota must still fit beside the nodes added so far.
            if (customNodeActivationKeyInfo != null                                   && 
                customNodeActivationKeyInfo.Name  == process.Name                     &&
                customNodeActivationKeyInfo.Quota == process.Quota                    &&
                processRootActivationKey          == rootActivationKey)
            {
                return QuotaIsNotExceeded(process);
            }
            
            return false;
        }
        
        /// <summary>
        /// Uses the token and event captured by Start, so the loop ends with the run that launched
        /// it.
        /// </summary>
        private async Task WatchAsync(CancellationToken cancellationToken, AutoResetEvent watchdogDelayEvent)
        {
            _log.LogWarning("Supervisor is watching...");
            
            // Both intervals are read once, so configuration changes take effect on the next
            // Start.
            int watchIntervalInMilliseconds = _configuration.WatchIntervalInMilliseconds;
            int watchIntervalInMillisecondsAfterRestartNode = _configuration.WatchIntervalInMillisecondsAfterRestartNode;
            
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    _log.LogInformation($"Supervisor is about to sleep for [{watchIntervalInMilliseconds}]...");
                
                    // Sleeps for the interval or until Terminate sets the event; either way the
                    // cancellation check below decides whether to continue.
                    watchdogDelayEvent.WaitOne(watchIntervalInMilliseconds);

                    _log.LogInformation("Supervisor has awakes...");
                    
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    
                    // One timestamp per round, against which every node's grace period after a
                    // restart is measured.
                    DateTime timestamp = DateTime.UtcNow;

                    // Read once per round; decides whether nginx restarts after a node restart.
                    bool useNginx = await _nginxSettingsProvider.UseProxyAsync();
                    
                    await _processes.ForEachAsync(async kv =>
                    {
                        CalvanexProcess process = kv.Value;
                        
                        await process.Sync.WaitAsync();
                        
                        try
                        {
                            // Example: with an after-restart interval of 60000 ms, a node last
                            // started 30 s before this round's timestamp is skipped and one
                            // started 90 s before is pinged.
                            if (process.IsPaused || process.LastStarted.AddMilliseconds(watchIntervalInMillisecondsAfterRestartNode) > timestamp)
                            {
                                return;
                            }
                            
                            if (cancellationToken.IsCancellationRequested)
                            {
                                return;
                            }

                            _log.LogInformation($"Process [{process.Id}, {process.Name}, {process.Port}] is about to be watched...");

                            // Only a 200 reply from the node's local watchdog path counts as
                            // alive; errors and timeouts give false.
                            if (!await _availabilityChecker.PingAsync($"http://127.0.0.1:{process.Port}/!/watchdog", cancellationToken))
                            {
                                if (cancellationToken.IsCancellationRequested)
                                {
                                    return;
                                }

                            _log.LogInformation($"Process [{process.Id}, {process.Name}, {process.Port}] is not available and will be restarted.");

                                if (cancellationToken.IsCancellationRequested)
                                {
                                    return;
                                }

                                // Stop then Start replaces the node's process while Sync stays
                                // held, so pause, stop and Terminate on this node wait; the
                                // cancellation checks between steps let the round end promptly
                                // once Terminate has cancelled.
                                process.Stop(_calvanexProcessLifecycleManager);

                                if (cancellationToken.IsCancellationRequested)
                                {
                                    return;
                                }

                                process.Start(_calvanexProcessLifecycleManager);

                                _log.LogWarning($"Process [{process.Id}, {process.Name}, {process.Port}] has been restarted.");

                                if (cancellationToken.IsCancellationRequested)
                                {
                                    return;
                                }
                            
                                // nginx is restarted once for each node restarted in the round
                                // when the proxy is used.
                                if (useNginx)
                                {
                                    _nginxLifecycleManager.Restart();
                                }
                            }
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        catch (Exception e)
                        {
                            _log.LogError($"An error has occurred while watching node`s availability [{process.Id}, {process.Name}, {process.Port}]: [{e}].");
                        }
                        finally
                        {
                            // Released on every path, including the early returns, so later rounds
                            // and other callers are not blocked.
                            process.Sync.Release();
                        }
                    });
                }
                catch (Exception e)
                {
                    // Errors outside a single node, such as reading the proxy setting, are logged
                    // and the loop keeps running.
                    _log.LogError($"An error has occurred while watching: [{e}].");
                }
            }
        }

        /// <summary>
        /// Every two minutes, or sooner when the event is set, reads the Postgres activity
        /// repository; a failure is logged as a warning and the loop continues.
        /// </summary>
        private async Task PgActivityLoggingAsync(CancellationToken cancellationToken, AutoResetEvent watchdogDelayEvent)
        {
            _log.LogWarning("Postgres logging is started...");
         
            while (!cancellationToken.IsCancellationRequested)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
                
                watchdogDelayEvent.WaitOne(PgLogIntervalInMilliseconds);
                
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                try
                {
                    await _pgStatActivityRepository.GetAllAsync();
                }
                catch (Exception e)
                {
                    _log.LogWarning(e.Message);
                }
            }
        }
    }
}
