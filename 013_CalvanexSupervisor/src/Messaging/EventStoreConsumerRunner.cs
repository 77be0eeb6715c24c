/*
 * Consumes the event store until cancellation is requested. It subscribes to the sub and sink
 * journals, then polls for events in batches of up to 100, waiting three seconds between polling
 * rounds. Each event is split into a type and a payload and handed to an EventStoreReducer, which
 * drives the supervisor. The event is committed afterwards, even when the reducer failed or the
 * type did not parse. An exception outside reduction drops both database contexts, and the outer
 * loop rebuilds them and subscribes again. Every log call goes through ILoggerBatch.CollectLogs
 * with one shared LogBatch.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Calvanex.EventStore.Dal;
using Calvanex.EventStore.Domain.Entities;
using Calvanex.Supervisor.Domain;
using Calvanex.Supervisor.Domain.Repositories;
using Calvanex.Supervisor.EfDal;
using Calvanex.Supervisor.Logging;


namespace Calvanex.Supervisor.Messaging
{
    using System.Collections.Generic;
    using System.Linq;
    using Domain.Entities;
    using Shared.ProcessManagement;

    public class EventStoreConsumerRunner : IEventStoreConsumerRunner
    {
        private readonly ILoggerBatch _log;
        private readonly ISupervisor _supervisor;
        private readonly ISupervisorConfiguration _configuration;
        private readonly DbContextOptions<CalvanexContext> _localDbOptions;
        private readonly DbContextOptions<CalvanexEventStoreDbContext> _eventStoreDbOptions;
        /// <summary>
        /// One batch state is shared by every CollectLogs call in this runner, including the
        /// consuming and reducing messages.
        /// </summary>
        private readonly LogBatch _logBatch;

        public EventStoreConsumerRunner(ILoggerBatch log,
                                        ISupervisor supervisor,
                                        ISupervisorConfiguration configuration,
                                        DbContextOptions<CalvanexContext> localDbOptions,
                                        DbContextOptions<CalvanexEventStoreDbContext> eventStoreDbOptions)
        {
            _log = log;
            _supervisor = supervisor;
            _configuration = configuration;
            _localDbOptions = localDbOptions;
            _eventStoreDbOptions = eventStoreDbOptions;
            _logBatch = new LogBatch();
        }

        public async Task RunAsync(CancellationToken cancellationToken)
        {
            while (cancellationToken.IsCancellationRequested == false)
            {
                _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", _logBatch);
                try
                {
                    using CalvanexEventStoreDbContext eventStoreContext = new(_eventStoreDbOptions);
                    // The consumer is rebuilt over a fresh event-store context each time the outer
                    // loop restarts after an exception.
                    DefaultEventStoreConsumer eventStoreConsumer = new(eventStoreContext);
                    await eventStoreConsumer.SubscribeAsync("calvanex-supervisor-consumer", "calvanex-sub-journal", cancellationToken);
                    await eventStoreConsumer.SubscribeAsync("calvanex-supervisor-consumer", "calvanex-sink-journal", cancellationToken);

                    using CalvanexContext localDbContext = new(_localDbOptions);
                    // The reducer's repository keeps localDbContext for the whole inner loop,
                    // which is why the change tracker is cleared after each event.
                    IEventStoreReducer eventStoreReducer = new EventStoreReducer(_supervisor, new CalvanexProcessRepository(localDbContext, _configuration));
                    while (cancellationToken.IsCancellationRequested == false)
                    {
                        _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", _logBatch);
                        // On cancellation, Task.Delay throws OperationCanceledException. The outer
                        // catch swallows it, and the outer while condition then ends the method.
                        await Task.Delay(3000, cancellationToken);
                        while (cancellationToken.IsCancellationRequested == false)
                        {
                            // Keeps draining full or partial batches until an empty one breaks
                            // back to the three-second delay.
                            List<Event> events = await eventStoreConsumer.ConsumeAsync(100, cancellationToken);
                            if (events.Any() == false)
                            {
                                break;
                            }
                            
                            _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", _logBatch);

                            foreach (Event ev in events)
                            {
                                if (cancellationToken.IsCancellationRequested)
                                {
                                    // Leaving here skips the commit of this event and of the rest
                                    // of the batch.
                                    break;
                                }

                                // Content is "<EventType>event-type-separator<payload>". Content
                                // without the separator makes typeAndPayload[1] throw, which is
                                // logged like a reducer failure.
                                string[] typeAndPayload = ev.Content.Split("event-type-separator");
                                // An event whose type does not parse skips reduction and the
                                // tracker clear, but it is still committed below.
                                if(Enum.TryParse<EventType>(typeAndPayload[0], out EventType eventType)) { 
                                    try
                                    {
                                        await eventStoreReducer.ReduceAsync(eventType, typeAndPayload[1], cancellationToken);
                                    } catch(OperationCanceledException)
                                    {

                                    }
                                    catch (Exception e)
                                    {
                                        // The raw event content is logged with the failure.
                                        // Execution then continues to the clear and the commit, so
                                        // a failing event is not retried.
                                        _log.CollectLogs("An unhandled exception has occurred while reducing[batch_count]. Message: [" + ev.Content +"]", _logBatch, e);
                                    }


                                    // Drops entities tracked while reducing, so the next event
                                    // does not see cached state from this long-lived context.
                                    localDbContext.ChangeTracker.Clear();
                                }

                                // The commit happens after handling, so an exception thrown before
                                // this line leaves the event uncommitted for the next
                                // subscription.
                                await eventStoreConsumer.CommitAsync(ev, cancellationToken);
                            }
                        }
                    }
                }
                catch(OperationCanceledException)
                {

                }
                catch (Exception e)
                {
                    // After logging, the outer loop starts over: it builds new contexts and
                    // subscribes again.
                    _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", _logBatch, e);
                }
            }
        }
    }
}
