/*
 * Runs for the host's lifetime, reading journal entries from the event store through a named
 * subscription and handing each one to the reducer. An outer loop builds a fresh DI scope,
 * database context and consumer, then subscribes; an inner loop waits the configured interval and
 * drains batches until one comes back empty. Each entry is committed after it is handled, whether
 * reducing succeeded, failed or the type was not recognised. Reducer failures are stored as
 * unhandled events, while any other exception drops back to the outer loop, which rebuilds
 * everything and subscribes again.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Calvanex.EventStore.Dal;
using Calvanex.EventStore.Domain.Entities;
using Calvanex.Sub.Domain;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;
using Calvanex.Sub.Logging;

namespace Calvanex.Sub.BackgroundServices;

public class EventStoreConsumerBackgroundService : BackgroundService
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ISubConfiguration _configuration;
    private readonly ILoggerBatch _log;

    public EventStoreConsumerBackgroundService(
        IServiceProvider serviceProvider,
        ISubConfiguration configuration,
        ILoggerBatch log)
    {
        _serviceProvider = serviceProvider;
        _configuration = configuration;
        _log = log;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Yielding first lets the host's start-up continue instead of running the loop's
        // synchronous start before the first await.
        await Task.Yield();
        
        // One batch object is shared by every log call and survives restarts of the outer loop.
        var logBatch = new LogBatch();
        while (!stoppingToken.IsCancellationRequested)
        {
            _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", logBatch);
            try
            {
                // The scope and the context below are disposed when an outer iteration ends, so a
                // restart after an error gets new instances.
                await using var asyncScope = _serviceProvider.CreateAsyncScope();
                
                var dbOptions = asyncScope.ServiceProvider.GetRequiredService<DbContextOptions<CalvanexEventStoreDbContext>>();
                var eventRepository = asyncScope.ServiceProvider.GetRequiredService<IUnhandledEventRepository>();
                var eventStoreReducer = asyncScope.ServiceProvider.GetRequiredService<IEventStoreReducer>();
                
                await using var dbContext = new CalvanexEventStoreDbContext(dbOptions);
                var eventStoreConsumer = new DefaultEventStoreConsumer(dbContext);
                
                // The first argument names this consumer and the second the journal it reads from.
                await eventStoreConsumer.SubscribeAsync("calvanex-enterprise-sub-microservice-consumer",
                    "calvanex-enterprise-monolit-app-journal", stoppingToken);
                
                while (!stoppingToken.IsCancellationRequested)
                {
                    _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", logBatch);
                    // A cancellation during this wait throws OperationCanceledException, which the
                    // outer catch absorbs before the loop condition ends the service.
                    await Task.Delay(_configuration.EventStoreConsumerWaitMilliseconds, stoppingToken);
                    
                    while (!stoppingToken.IsCancellationRequested)
                    {
                        // At most 100 entries per call; the loop keeps draining until a call
                        // returns none, then goes back to waiting.
                        var events = await eventStoreConsumer.ConsumeAsync(100, stoppingToken);
                        if (!events.Any()) break;
                        
                        _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", logBatch);
                        
                        foreach (var @event in events)
                        {
                            // Breaking here leaves the current and remaining entries uncommitted.
                            if (stoppingToken.IsCancellationRequested) break;
                            
                            // Content is expected as a type name, then the separator, then the
                            // payload passed to the reducer.
                            var parts = @event.Content.Split("event-type-separator", StringSplitOptions.None);
                            // Entries whose first part is not an EventType are not reduced but
                            // still fall through to the commit.
                            if (Enum.TryParse<EventType>(parts[0], out var eventType))
                            {
                                try
                                {
                                    // If the content held no separator, reading parts[1] throws
                                    // inside this try and the entry is recorded as unhandled.
                                    await eventStoreReducer.ReduceAsync(eventType, parts[1], stoppingToken);
                                }
                                catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
                                {
                                    // ignore cancellation
                                }
                                catch (Exception ex)
                                {
                                    // The failing entry is saved with the exception text, so it is
                                    // kept even though it is committed below.
                                    await eventRepository.AddAsync(UnhandledEvent.Create(@event.Content, ex.ToString()), stoppingToken);
                                    _log.CollectLogs($"An unhandled exception has occurred while reducing[batch_count]. Message: [{@event.Content}]", logBatch, ex);
                                }
                            }

                            // Committing after every entry means a failed one is not delivered
                            // again through this subscription.
                            await eventStoreConsumer.CommitAsync(@event, stoppingToken);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // ignore cancellation
            }
            catch (Exception ex)
            {
                // Failures from subscribing, committing or saving land here, and the loop restarts
                // at once without waiting.
                _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", logBatch, ex);
            }
        }
    }
}
