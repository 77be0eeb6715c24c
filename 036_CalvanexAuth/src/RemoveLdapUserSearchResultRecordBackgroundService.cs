/*
 * Hosted service that repeatedly deletes old LDAP user search result records from the local
 * database. Each cycle waits the configured delay, then fetches up to the take limit of removable
 * ids older than the configured hours and deletes them in chunks, repeating until none remain.
 * Errors other than cancellation are logged and the loop starts over with a fresh DbContext.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Hosting;
using Calvanex.Auth.Dal.Ef;
using Calvanex.Auth.Dal.Ef.Repositories;
using Calvanex.Auth.Domain;
using Calvanex.Auth.Domain.Extensions;
using Calvanex.Auth.Logging;

namespace Calvanex.Auth
{
    public class RemoveLdapUserSearchResultRecordBackgroundService: BackgroundService
    {
        private readonly int _delay;
        private readonly int _take;
        private readonly int _hours;
        private readonly int _chunkSize;
        private readonly ILoggerBatch _log;
        private readonly LogBatch _logBatch;
        private readonly DbContextOptions<CalvanexAuthLocalDbContext> _localDbOptions;

        public RemoveLdapUserSearchResultRecordBackgroundService(
            ILoggerBatch log,
            IAuthConfiguration configuration,
            DbContextOptions<CalvanexAuthLocalDbContext> localDbOptions)
        {
            _log = log;
            _localDbOptions = localDbOptions;
            _delay = configuration.RemoveSearchResultsDelayMilliseconds;
            _hours = configuration.RemoveSearchResultsAfterHours;
            _take = configuration.RemoveSearchResultsTake;
            _chunkSize = configuration.RemoveSearchResultsChunkSize;
            _logBatch = new LogBatch();
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            // Yields so ExecuteAsync returns to the host before any synchronous work, letting
            // startup continue.
            await Task.Yield();
            while (!stoppingToken.IsCancellationRequested)
            {
                _log.CollectLogs($"Unexpected error occurred while removing search results[batch_count].", _logBatch);
                try
                {
                    // Disposed when the try block exits, including after an error, so each restart
                    // gets a new context.
                    await using var localDbContext = new CalvanexAuthLocalDbContext(_localDbOptions);
                    var repository = new RemovableLdapUserSearchResultRecordRepository(localDbContext);
                    while (!stoppingToken.IsCancellationRequested)
                    {
                        _log.CollectLogs($"Unexpected error occurred while removing search results[batch_count].", _logBatch);
                        // Cancellation throws OperationCanceledException here, which is swallowed
                        // below so the outer loop condition ends the service.
                        await Task.Delay(_delay, stoppingToken);
                        while (!stoppingToken.IsCancellationRequested)
                        {
                            // Drain loop, e.g. 250 removable ids with take 100 and chunk 10:
                            // passes of 100, 100 and 50 ids (10, 10 and 5 deletes), then an empty
                            // result breaks back to the delay.
                            var ids = await repository.GetRemovableIdsAsync(_hours, _take, stoppingToken);
                            if (!ids.Any()) break;
                            _log.CollectLogs($"Unexpected error occurred while removing search results[batch_count].", _logBatch);
                            foreach (var chunk in ids.ChunkBy(_chunkSize))
                            {
                                await repository.RemoveAsync(chunk, stoppingToken);
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception e)
                {
                    // Logged with the exception; the outer loop then retries after the delay.
                    _log.CollectLogs($"Unexpected error occurred while removing search results[batch_count].", _logBatch, e);
                }
            }
        }
    }
}
