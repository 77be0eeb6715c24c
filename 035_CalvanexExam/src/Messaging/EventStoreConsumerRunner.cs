/*
 * Runs a background loop that pulls events from an event store journal and applies them to the
 * local database. RunAsync subscribes once per outer pass, then alternates between sleeping for
 * the configured wait and draining batches of up to 100 events until a batch comes back empty.
 * Each event's content is split into a type name and a payload. Known types go to
 * EventStoreReducer, and failures are saved as UnhandledEvent rows. Every event reaches the commit
 * after its handling, whether it was reduced, failed or skipped. Dispose cancels the shared token
 * source, which ends every loop.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Calvanex.EventStore;
using Calvanex.EventStore.Dal;
using Calvanex.Exam.Dal.Ef.LocalDb;
using Calvanex.Exam.Domain;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Logging;

namespace Calvanex.Exam.Messaging
{
    public class EventStoreConsumerRunner : IEventStoreConsumerRunner, IDisposable
    {
        private readonly ILoggerBatch _log;
        private readonly DbContextOptions<CalvanexExamLocalDbContext> _localDbOptions;
        private readonly DbContextOptions<CalvanexEventStoreDbContext> _eventStoreDbOptions;
        private readonly IExamConfiguration _configuration;
        /// <summary>
        /// Created once in the constructor and cancelled only by Dispose. Every loop condition,
        /// delay and store call reads its token, and nothing replaces the source, so a disposed
        /// runner cannot be restarted.
        /// </summary>
        private volatile CancellationTokenSource _cancellationTokenSource;
        private readonly LogBatch _logBatch;

        public EventStoreConsumerRunner(ILoggerBatch log, DbContextOptions<CalvanexExamLocalDbContext> localDbOptions, DbContextOptions<CalvanexEventStoreDbContext> eventStoreDbOptions, IExamConfiguration configuration)
        {
            _log = log;
            _localDbOptions = localDbOptions;
            _eventStoreDbOptions = eventStoreDbOptions;
            _configuration = configuration;
            _cancellationTokenSource = new CancellationTokenSource();
            _logBatch = new LogBatch();
        }

        public async Task RunAsync()
        {
            // Each outer pass builds fresh contexts and subscribes again. Any exception other than
            // cancellation is logged below, and the pass starts over, dropping whatever the old
            // contexts tracked.
            while (!_cancellationTokenSource.IsCancellationRequested)
            {
                _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", _logBatch);
                try
                {
                    using var eventStoreContext = new CalvanexEventStoreDbContext(_eventStoreDbOptions);
                    var eventStoreConsumer = new DefaultEventStoreConsumer(eventStoreContext);
                    await eventStoreConsumer.SubscribeAsync("calvanex-enterprise-exam-microservice-consumer", "calvanex-enterprise-monolit-app-journal",
                       _cancellationTokenSource.Token);
                    using var localDbContext = new CalvanexExamLocalDbContext(_localDbOptions);
                    var unhandledEventRepository = new Exam.Dal.Ef.LocalDb.Repository<UnhandledEvent, int>(localDbContext);
                    var eventStoreReducer = new EventStoreReducer(
                        new Exam.Dal.Ef.LocalDb.Repository<Attempt, Guid>(localDbContext));
                    while (!_cancellationTokenSource.IsCancellationRequested)
                    {
                        _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", _logBatch);
                        // Sleeps before each drain. While batches keep arriving, the innermost
                        // loop reads on without sleeping.
                        await Task.Delay(_configuration.EventStoreConsumerWaitMilliseconds, _cancellationTokenSource.Token);
                        while (!_cancellationTokenSource.IsCancellationRequested)
                        {
                            var events = await eventStoreConsumer.ConsumeAsync(100, _cancellationTokenSource.Token);
                            if (!events.Any())
                            {
                                break;
                            }

                            _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", _logBatch);
                            foreach (var @event in events)
                            {
                                if (_cancellationTokenSource.Token.IsCancellationRequested)
                                {
                                    break;
                                }
                                // Content has the form type, separator, payload. Content with no
                                // separator yields a single element, so reading index 1 throws
                                // inside the try below, and the event is stored as unhandled.
                                var splittedEvent = @event.Content.Split(Event.TypeSeparator, StringSplitOptions.None);
                                // A type name that does not parse skips reducing, but the event
                                // still reaches the commit below.
                                if (Enum.TryParse(splittedEvent[0], out EventType eventType))
                                {
                                    try
                                    {
                                        await eventStoreReducer.ReduceAsync(eventType, splittedEvent[1], _cancellationTokenSource.Token);
                                    }
                                    catch (OperationCanceledException) when (_cancellationTokenSource.IsCancellationRequested)
                                    {
                                        // token was cancelled. Ignore.
                                    }
                                    catch (Exception e)
                                    {
                                        // A failing event is recorded with its full content and
                                        // exception text instead of being retried, and it is then
                                        // committed like any other.
                                        await unhandledEventRepository.AddAsync(
                                            UnhandledEvent.Create(@event.Content, e.ToString()),
                                            _cancellationTokenSource.Token);

                                        _log.CollectLogs("An unhandled exception has occurred while reducing[batch_count]. Message: [" + @event.Content + "]", _logBatch, e);
                                    }

                                    // Clearing the tracker after every event stops entities left
                                    // by a failed or partial reduce from being saved along with
                                    // the next event.
                                    localDbContext.ChangeTracker.Clear();
                                }

                                await eventStoreConsumer.CommitAsync(@event, _cancellationTokenSource.Token);
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    // token was cancelled. Ignore.
                }
                catch (Exception e)
                {
                    _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", _logBatch, e);
                }
            }
        }

        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
        }
    }
}
