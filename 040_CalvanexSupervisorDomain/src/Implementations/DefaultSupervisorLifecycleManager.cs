/*
 * Starts and stops a whole supervision run under one lock. RunAsync starts local Postgres when no
 * external database is used, clears connection pools, derives the quota from the stored
 * partitions, starts the supervisor with all stored nodes, launches the event-store consumer and
 * records a start event. TerminateAsync undoes this in reverse order and records a stop event.
 * _isSupervising, set only at the end of a successful run and cleared only at the end of a
 * successful stop, makes the two calls alternate; neither throws to its caller, as errors are
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Extensions.Logging;

using Calvanex.Supervisor.Domain.Entities;
using Calvanex.Supervisor.Domain.Providers;
using Calvanex.Supervisor.Domain.Repositories;

using Calvanex.Supervisor.Shared.ProcessManagement;

namespace Calvanex.Supervisor.Domain.Implementations
{
    public class DefaultSupervisorLifecycleManager : ISupervisorLifecycleManager
    {
        /// <summary>
        /// One permit, so a start and a stop never overlap and _isSupervising is read and written
        /// by one caller at a time.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
        private readonly IPostgresLifecycleManager _postgresLifecycleManager;
        private readonly INginxLifecycleManager _nginxLifecycleManager;
        private readonly ISupervisorConfiguration _configuration;
        private readonly IMaxQuotaProvider _maxQuotaProvider;
        private readonly IReadOnlyEntityRepository<KVPartition> _kvPartitionRepository;
        private readonly IReadOnlyEntityRepository<CalvanexProcess> _calvanexProcessRepository;
        private readonly ILogger _log;
        private readonly IInsertOnlyEntityRepository<SecurityEventType> _eventRepository;
        private readonly IEventStoreConsumerRunner _eventStoreConsumerRunner;
        private readonly IConnectionsPoolsCleaner _connectionsPoolsCleaner;
        /// <summary>
        /// Non-null only while an event-store consumer runs; RunAsync's failure path uses it to
        /// tell whether the supervisor had started.
        /// </summary>
        private volatile CancellationTokenSource _eventStoreConsumerCancellationTokenSource;
        private volatile bool _isSupervising;
        
        public DefaultSupervisorLifecycleManager(IPostgresLifecycleManager postgresLifecycleManager, INginxLifecycleManager nginxLifecycleManager,
                                                                               ISupervisorConfiguration configuration, IMaxQuotaProvider maxQuotaProvider,
                                                                               IReadOnlyEntityRepository<KVPartition> kvPartitionRepository,
                                                                               IReadOnlyEntityRepository<CalvanexProcess> calvanexProcessRepository,
                                                                               ILogger log,
                                                                               IInsertOnlyEntityRepository<SecurityEventType> eventRepository,
                                                                               IEventStoreConsumerRunner eventStoreConsumerRunner,
                                                                               IConnectionsPoolsCleaner connectionsPoolsCleaner)
        {
            _postgresLifecycleManager = postgresLifecycleManager;
            _nginxLifecycleManager = nginxLifecycleManager;
            _configuration = configuration;
            _maxQuotaProvider = maxQuotaProvider;
            _kvPartitionRepository = kvPartitionRepository;
            _calvanexProcessRepository = calvanexProcessRepository;
            _log = log;
            _eventRepository = eventRepository;
            _eventStoreConsumerRunner = eventStoreConsumerRunner;
            _connectionsPoolsCleaner = connectionsPoolsCleaner;
        }

        public async Task RunAsync(ISupervisor supervisor)
        {
            await _lock.WaitAsync();
            
            try
            {
                if (_isSupervising)
                {
                    throw new Exception("Supervisor have to be terminated first.");
                }

                _log.LogWarning("Supervisor is about to be started...");
                
                if (!_configuration.UseExternalDb)
                {
                    _postgresLifecycleManager.StartIfNeededAndEnsureIsStarted();
                }

                // Pools are cleared after Postgres is ensured running and before any repository
                // read opens connections.
                _connectionsPoolsCleaner.ClearAllPools();
                
                ICollection<KVPartition> kvPartitions = await _kvPartitionRepository.GetAllAsync();
                // The quota handed to the supervisor comes from the stored partitions; -1 lets the
                // supervisor start nodes with no quota limit.
                int quota = _maxQuotaProvider.Get(kvPartitions);
            
                ICollection<CalvanexProcess> processes = await _calvanexProcessRepository.GetAllAsync();
                
                supervisor.Start(processes, quota);

                _eventStoreConsumerCancellationTokenSource = new CancellationTokenSource();
                
                // The consumer runs on its own long-running task with the new token, cancelled by
                // TerminateAsync or by the failure path below.
                Task.Factory.StartNew(() => _eventStoreConsumerRunner.RunAsync(_eventStoreConsumerCancellationTokenSource.Token),
                                      _eventStoreConsumerCancellationTokenSource.Token, TaskCreationOptions.LongRunning,
                                      TaskScheduler.Default);
                
                // A failed start-event insert still rolls the run back through the catch below,
                // since _isSupervising is not yet set.
                await _eventRepository.InsertAsync(SecurityEventType.ServiceStart);

                _log.LogWarning("Supervisor has been started...");

                // Set last, so any failure above leaves the manager able to retry RunAsync.
                _isSupervising = true;
            }
            catch (Exception e)
            {
                _log.LogError($"An error has occurred while starting supervisor: [{e}].");

                // A start refused because supervision is running leaves that supervision, its
                // consumer and Postgres alone.
                if (!_isSupervising)
                {
                    // The consumer exists only if the supervisor started before the failure: its
                    // nodes are stopped and the consumer is cancelled.
                    if (_eventStoreConsumerCancellationTokenSource != null)
                    {
                        supervisor.Terminate();
                        _eventStoreConsumerCancellationTokenSource.Cancel();
                        _eventStoreConsumerCancellationTokenSource = null;
                    }

                    if (!_configuration.UseExternalDb)
                    {
                        _postgresLifecycleManager.Stop();
                    }
                }
            }
            finally
            {
                _lock.Release();
            }
        }

        public async Task TerminateAsync(ISupervisor supervisor, bool keepPostgresRunning)
        {
            await _lock.WaitAsync();

            try
            {
                // A stop with nothing running is refused; the exception is caught below and only
                // logged.
                if (!_isSupervising)
                {
                    throw new Exception("Supervisor have to be started first.");
                }
              
                _log.LogWarning("Supervisor is about to be stopped...");

                // The supervisor's nodes stop first, then the consumer, then nginx and, last,
                // Postgres.
                supervisor.Terminate();
                
                if (_eventStoreConsumerCancellationTokenSource != null)
                {
                    _eventStoreConsumerCancellationTokenSource.Cancel();
                    _eventStoreConsumerCancellationTokenSource = null;
                }
                
                try
                {
                    // A failed stop-event insert is logged and does not halt the shutdown.
                    await _eventRepository.InsertAsync(SecurityEventType.ServiceStop);
                }
                catch (Exception e)
                {
                    _log.LogError($"An error has occurred while inserting in event repository during stopping supervisor: [{e}].");
                }

                _nginxLifecycleManager.Stop();
                
                _log.LogWarning("Supervisor has been stopped...");
                
                // keepPostgresRunning leaves a local Postgres up; an external database is never
                // stopped here.
                if (!_configuration.UseExternalDb && !keepPostgresRunning)
                {
                    _postgresLifecycleManager.Stop();                    
                }

                // Cleared only after every step succeeded; if one throws, the flag stays set and
                // TerminateAsync can be called again.
                _isSupervising = false;
            }
            catch (Exception e)
            {
                _log.LogError($"An error has occurred while stopping supervisor: [{e}].");
            }
            finally
            {
                _lock.Release();
            }
        }
    }
}
