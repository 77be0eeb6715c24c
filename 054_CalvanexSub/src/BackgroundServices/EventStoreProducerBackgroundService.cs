/*
 * Runs for the host's lifetime, moving pending events from the local repository into the event
 * store journal. Each outer iteration creates a DI scope, a database context and a producer; the
 * inner loop waits the configured interval, then fetches batches of up to 100 and sends each event
 * before deleting it. An exception other than cancellation is logged and the outer loop rebuilds
 * the scope and context straight away.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Calvanex.EventStore.Dal;
using Calvanex.Sub.Domain;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;
using Calvanex.Sub.Logging;

namespace Calvanex.Sub.BackgroundServices;

public class EventStoreProducerBackgroundService : BackgroundService
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ISubConfiguration _configuration;
    private readonly ILoggerBatch _log;

    public EventStoreProducerBackgroundService(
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
        await Task.Yield();
        
        // Shared by all log calls, including those made after an outer restart.
        var logBatch = new LogBatch();
        while (!stoppingToken.IsCancellationRequested)
        {
            _log.CollectLogs("An unsuccessful sending a message to event store[batch_count].", logBatch);
            try
            {
                // Disposed when an outer iteration ends, so the repository and context are
                // recreated after an error.
                await using var asyncScope = _serviceProvider.CreateAsyncScope();
                
                var dbOptions = asyncScope.ServiceProvider.GetRequiredService<DbContextOptions<CalvanexEventStoreDbContext>>();
                var eventRepository = asyncScope.ServiceProvider.GetRequiredService<IEventRepository>();
                
                await using var dbContext = new CalvanexEventStoreDbContext(dbOptions);
                var eventStoreProducer = new DefaultEventStoreProducer(dbContext);

                while (!stoppingToken.IsCancellationRequested)
                {
                    _log.CollectLogs("An unsuccessful sending a message to event store[batch_count].", logBatch);
                    // A cancelled wait throws OperationCanceledException, caught by the outer
                    // handler.
                    await Task.Delay(_configuration.EventStoreProducerWaitMilliseconds, stoppingToken)
                        .ConfigureAwait(false);
                    if (stoppingToken.IsCancellationRequested) break;

                    while (true)
                    {
                        // Batches are fetched until one is empty; deleting sent events is what
                        // moves the next fetch on.
                        var events = await eventRepository.FetchAsync(100, stoppingToken)
                            .ConfigureAwait(false);
                        if (!events.Any()) break;
                        
                        _log.CollectLogs("An unsuccessful sending a message to event store[batch_count].", logBatch);
                        
                        foreach (var @event in events)
                        {
                            if (stoppingToken.IsCancellationRequested) break;
                            // Sending before deleting means an event is sent again rather than
                            // lost if the delete never happens.
                            await eventStoreProducer
                                .ProduceAsync("calvanex-sub-journal", @event.Content, stoppingToken)
                                .ConfigureAwait(false);
                            
                            // After cancellation a sent event is left in place and will be fetched
                            // and sent again on the next run.
                            if (stoppingToken.IsCancellationRequested) break;
                            await eventRepository.DeleteAsync(@event, stoppingToken).ConfigureAwait(false);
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
                // The loop restarts without the configured delay.
                _log.CollectLogs("An unsuccessful sending a message to event store[batch_count].", logBatch, ex);
            }
        }
    }
}
