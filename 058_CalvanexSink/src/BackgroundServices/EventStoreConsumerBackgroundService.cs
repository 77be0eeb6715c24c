/*
 * Runs for the life of the host as three nested loops. The outer loop opens a DI scope, a database
 * context and a subscription to the web program's journal, and starts over at once after any error
 * other than cancellation. The middle loop sleeps for the configured wait. The inner loop drains
 * the journal in batches of up to 100 until a read comes back empty. Each event's content is split
 * at the separator, its type is parsed as EventType and its payload is passed to
 * IEventStoreReducer, and events are committed one at a time.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.EventStore.Dal;
using Calvanex.Sink.Domain;
using Calvanex.Sink.Logging;
using Calvanex.Sink.Messaging;

namespace Calvanex.Sink.BackgroundServices;

/// <summary>
/// Reads the web program's journal and hands each event to the reducer. Content is
/// "&lt;type number&gt;event-type-separator&lt;payload&gt;"; every event read is committed, whether
/// its reduce succeeded, failed (logged) or its type is unknown.
/// </summary>
public class EventStoreConsumerBackgroundService : BackgroundService
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ISinkConfiguration _configuration;
    private readonly ILoggerBatch _log;

    public EventStoreConsumerBackgroundService(IServiceProvider serviceProvider, ISinkConfiguration configuration, ILoggerBatch log)
    {
        _serviceProvider = serviceProvider;
        _configuration = configuration;
        _log = log;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Yields so that ExecuteAsync returns to the host at once, and the synchronous setup
        // before the first real await does not hold up the host's start.
        await Task.Yield();

        var logBatch = new LogBatch();
        while (!stoppingToken.IsCancellationRequested)
        {
            _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", logBatch);
            try
            {
                // The scope, reducer and context live for one outer pass. After an exception they
                // are disposed, and the next pass builds them anew with a fresh subscription.
                await using var asyncScope = _serviceProvider.CreateAsyncScope();
                var dbOptions = asyncScope.ServiceProvider.GetRequiredService<DbContextOptions<CalvanexEventStoreDbContext>>();
                var eventStoreReducer = asyncScope.ServiceProvider.GetRequiredService<IEventStoreReducer>();

                await using var dbContext = new CalvanexEventStoreDbContext(dbOptions);
                var eventStoreConsumer = new DefaultEventStoreConsumer(dbContext);
                await eventStoreConsumer.SubscribeAsync("calvanex-enterprise-sink-microservice-consumer",
                    "calvanex-enterprise-monolit-app-journal", stoppingToken);

                while (!stoppingToken.IsCancellationRequested)
                {
                    _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", logBatch);
                    await Task.Delay(_configuration.EventStoreConsumerWaitMilliseconds, stoppingToken);

                    while (!stoppingToken.IsCancellationRequested)
                    {
                        // Reads up to 100 events. An empty read ends the drain, and the middle
                        // loop waits again.
                        var events = await eventStoreConsumer.ConsumeAsync(100, stoppingToken);
                        if (!events.Any()) break;

                        foreach (var @event in events)
                        {
                            // On stop, the rest of the batch is left without a commit.
                            if (stoppingToken.IsCancellationRequested) break;

                            // For content "3event-type-separator{...}", parts is ["3", "{...}"].
                            // TryParse accepts the number, which matches the (int) the producer
                            // writes, or a member name. Content without the separator makes
                            // parts[1] throw inside the try, so it is logged like a reduce failure
                            // and still committed.
                            var parts = @event.Content.Split("event-type-separator", StringSplitOptions.None);
                            if (Enum.TryParse<EventType>(parts[0], out var eventType))
                            {
                                try
                                {
                                    await eventStoreReducer.ReduceAsync(eventType, parts[1], stoppingToken);
                                }
                                catch (OperationCanceledException)
                                {
                                    // ignore cancellation
                                }
                                catch (Exception ex)
                                {
                                    _log.CollectLogs($"An unhandled exception has occurred while reducing[batch_count]. Message: [{@event.Content}]", logBatch, ex);
                                }
                            }

                            // A failing CommitAsync throws past the inner loops to the outer
                            // catch, which rebuilds the scope and subscription.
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
                _log.CollectLogs("An unhandled exception has occurred while consuming[batch_count].", logBatch, ex);
            }
        }
    }
}
