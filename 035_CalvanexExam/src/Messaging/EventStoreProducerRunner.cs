/*
 * Runs a background loop that forwards events queued in the local database to the event store,
 * deleting each one once it is produced. RunAsync polls every EventStoreProducerWaitMilliseconds
 * and drains the queue in Seq order, 100 at a time. After any failure it rebuilds both contexts
 * and starts over; Dispose cancels the loop. One shared LogBatch lets repeated identical failures
 * be counted instead of logged each time.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Calvanex.Exam.Dal.Ef.LocalDb;
using Calvanex.Exam.Domain;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Logging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Exam.Messaging;

public class EventStoreProducerRunner : Calvanex.EventStore.IEventStoreProducerRunner, IDisposable
{
    private readonly ILoggerBatch _log;
    private readonly DbContextOptions<CalvanexExamLocalDbContext> _localDbOptions;
    private readonly DbContextOptions<Calvanex.EventStore.Dal.CalvanexEventStoreDbContext> _eventStoreDbOptions;
    private readonly IExamConfiguration _configuration;
    private readonly LogBatch _logBatch;
    private volatile CancellationTokenSource _cancellationTokenSource;

    public EventStoreProducerRunner(
        ILoggerBatch log,
        DbContextOptions<CalvanexExamLocalDbContext> localDbOptions,
        DbContextOptions<Calvanex.EventStore.Dal.CalvanexEventStoreDbContext> eventStoreDbOptions,
        IExamConfiguration configuration)
    {
        _log = log;
        _cancellationTokenSource = new CancellationTokenSource();
        _localDbOptions = localDbOptions;
        _eventStoreDbOptions = eventStoreDbOptions;
        _configuration = configuration;
        _logBatch = new LogBatch();
    }

    public async Task RunAsync()
    {
        while (!_cancellationTokenSource.Token.IsCancellationRequested)
        {
            // With no exception, this call only flushes a pending repeat count once the interval
            // has passed.
            _log.CollectLogs("An unsuccessful sending a message to event store[batch_count].", _logBatch);

            try
            {
                // The contexts live inside the try, so after a failure the outer loop starts with
                // fresh ones.
                using var eventStoreContext = new Calvanex.EventStore.Dal.CalvanexEventStoreDbContext(_eventStoreDbOptions);
                var eventStoreProducer = new Calvanex.EventStore.Dal.DefaultEventStoreProducer(eventStoreContext);
                using var localDbContext = new CalvanexExamLocalDbContext(_localDbOptions);

                var repository = new Repository<Event, int>(localDbContext);

                while (!_cancellationTokenSource.Token.IsCancellationRequested)
                {
                    _log.CollectLogs("An unsuccessful sending a message to event store[batch_count].", _logBatch);

                    // Cancellation here throws OperationCanceledException, which is caught below;
                    // the outer loop then sees the token and exits.
                    await Task.Delay(_configuration.EventStoreProducerWaitMilliseconds, _cancellationTokenSource.Token);

                    if (_cancellationTokenSource.Token.IsCancellationRequested)
                    {
                        break;
                    }

                    while (true)
                    {
                        // Always reads from the head of the queue, which advances because each
                        // produced event is deleted.
                        var batch = await repository.GetAll()
                            .OrderBy(e => e.Seq)
                            .Take(100)
                            .AsNoTracking()
                            .ToListAsync(_cancellationTokenSource.Token);

                        if (!batch.Any())
                        {
                            break;
                        }

                        _log.CollectLogs("An unsuccessful sending a message to event store[batch_count].", _logBatch);

                        foreach (var e in batch)
                        {
                            if (_cancellationTokenSource.Token.IsCancellationRequested)
                            {
                                break;
                            }

                            // Deletion follows production, so a failure or cancellation between
                            // the two leaves the event queued, and it is sent again later.
                            await eventStoreProducer.ProduceAsync("calvanex-exam-journal", e.Content, _cancellationTokenSource.Token);

                            if (_cancellationTokenSource.Token.IsCancellationRequested)
                            {
                                break;
                            }

                            await repository.DeleteAsync(e, _cancellationTokenSource.Token);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            catch (Exception e)
            {
                // A new kind of exception is logged at once, while identical repeats are only
                // counted; the loop then retries with new contexts after the usual delay.
                _log.CollectLogs("An unsuccessful sending a message to event store[batch_count].", _logBatch, e);
            }
        }
    }

    public void Dispose()
    {
        // Only signals cancellation; RunAsync ends at its next token check or at a cancelled
        // await.
        _cancellationTokenSource.Cancel();
    }
}
