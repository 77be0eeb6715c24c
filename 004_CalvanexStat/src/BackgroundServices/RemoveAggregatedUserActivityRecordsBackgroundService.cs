/*
 * Runs removal of aggregated user activity records in the background for as long as the host runs,
 * but only when configuration allows it. Each pass of the outer loop opens a DI scope and resolves
 * the removal service from it. It then removes records at once and repeats after every configured
 * delay, reusing that same scope. Any failure ends the inner loop and disposes the scope, and the
 * next outer pass opens a new one.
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

public class RemoveAggregatedUserActivityRecordsBackgroundService : BackgroundService
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ILoggerBatch _log;
    private readonly IStatConfiguration _configuration;

    public RemoveAggregatedUserActivityRecordsBackgroundService(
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
        if (!_configuration.AllowRemoveAggregatedRecords) return;

        // Yields so that host startup does not wait on this method running synchronously.
        await Task.Yield();

        // One batch object is shared by every CollectLogs call for the whole run.
        var batch = new LogBatch();

        while (!stoppingToken.IsCancellationRequested)
        {
            _log.CollectLogs("An unhandled exception has occurred while removing aggregated records[batch_count].", batch);

            try
            {
                await using var scope = _serviceProvider.CreateAsyncScope();
                var service = scope.ServiceProvider.GetRequiredService<IRemoveAggregatedUserActivityRecordsService>();

                // This pass runs as soon as the scope is ready, with no delay, so after a caught
                // exception removal is tried again straight away.
                await service.RemoveAggregatedAsync(stoppingToken);

                while (!stoppingToken.IsCancellationRequested)
                {
                    _log.CollectLogs("An unhandled exception has occurred while removing aggregated records[batch_count].", batch);

                    // The delay is read in minutes; with the default of 60, removal repeats about
                    // once an hour.
                    await Task.Delay(
                        TimeSpan.FromMinutes(_configuration.RemoveAggregatedRecordsDelayInMinutes),
                        stoppingToken);

                    await service.RemoveAggregatedAsync(stoppingToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                _log.CollectLogs("An unhandled exception has occurred while removing aggregated records[batch_count].", batch, e);
            }
        }
    }
}
