/*
 * Runs the user activity aggregator repeatedly in the background while aggregation is enabled. A
 * DI scope is opened and one aggregator is resolved from it. The inner loop then waits the
 * configured delay and aggregates, so even the first pass comes only after a delay. An exception
 * other than cancellation is logged with the shared batch, the scope is disposed, and the next
 * outer pass makes a new scope and aggregator.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Calvanex.Stat.Domain;
using Calvanex.Stat.Domain.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Stat.Logging;

namespace Calvanex.Stat.BackgroundServices;

public class UserActivityTrackRecordAggregationBackgroundService : BackgroundService
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ILoggerBatch _log;
    private readonly IStatConfiguration _configuration;

    public UserActivityTrackRecordAggregationBackgroundService(
        IServiceProvider serviceProvider,
        ILoggerBatch log,
        IStatConfiguration configuration)
    {
        _serviceProvider = serviceProvider;
        _log = log;
        _configuration = configuration;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        if (!_configuration.AllowAggregation) return;

        // Lets the host finish starting before this loop runs.
        await Task.Yield();

        var batch = new LogBatch();

        while (!stoppingToken.IsCancellationRequested)
        {
            _log.CollectLogs("An unhandled exception has occurred while aggregating[batch_count].", batch);

            try
            {
                await using var scope = _serviceProvider.CreateAsyncScope();
                var aggregator = scope.ServiceProvider.GetRequiredService<IUserActivityTrackRecordAggregator>();

                while (!stoppingToken.IsCancellationRequested)
                {
                    _log.CollectLogs("An unhandled exception has occurred while aggregating[batch_count].", batch);

                    // The delay is an int count of milliseconds. With the default of 5000,
                    // aggregation runs about every five seconds plus the time each run takes.
                    await Task.Delay(
                        _configuration.AggregationDelayInMilliseconds,
                        stoppingToken);

                    await aggregator.AggregateAsync(stoppingToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                _log.CollectLogs("An unhandled exception has occurred while aggregating[batch_count].", batch, e);
            }
        }
    }
}
