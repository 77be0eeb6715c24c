/*
 * Runs a hosted loop that takes course update queue items one at a time and walks each through a
 * fixed chain of stages: start, download, unzip, generate courses, update the catalog, generate
 * ccat and run the update module. After every stage the new status is written back through the
 * queue repository, so the chain goes on from whatever status the item carries. Exceptions are
 * counted instead of ending the service. Once the counts or the last error code call for it, the
 * next fetched item is marked Failed. Each pass of the outer loop resolves scoped services and a
 * manually resettable cancellation token anew.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Calvanex.Sub.Domain;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;
using Calvanex.Sub.Logging;
using Calvanex.Sub.Network;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Sub.BackgroundServices {
    public class CoursesUpdateBackgroundService : BackgroundService {
        /// <summary>
        /// Used to open a fresh async scope on each pass of the outer loop; every stage service and
        /// the repository are resolved from that scope rather than injected here.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Supplies the poll delay used before each fetch.
        /// </summary>
        private readonly ISubConfiguration _configuration;
        private readonly ILoggerBatch _log;

        public CoursesUpdateBackgroundService(IServiceProvider serviceProvider, ISubConfiguration configuration, ILoggerBatch log) {
            this._serviceProvider = serviceProvider;
            this._configuration = configuration;
            this._log = log;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken) {
            // Yielding first returns control to the host at once, so the loop below does not hold
            // up host start-up.
            await Task.Yield();

            var logBatch = new LogBatch();
            // These counters live outside the try block so they survive an exception and the new
            // scope that follows. They are reset by an empty fetch, by any completed stage and by
            // failing an item.
            var errorsCountInARow = 0;
            var immediatelyStop = false;
            var errorsCount = 0;
            // Code of the most recent exception, copied into Error of the item that gets failed.
            var errorCode = 0;

            while (!stoppingToken.IsCancellationRequested) {
                _log.CollectLogs($"An unsuccessful receiving a message[batch_count].", logBatch);

                try {
                    await using var scope = _serviceProvider.CreateAsyncScope();

                    var coursesDownloader = scope.ServiceProvider.GetRequiredService<ICoursesDownloader>();
                    var courseUpdateStarter = scope.ServiceProvider.GetRequiredService<ICourseUpdateStarter>();
                    var fetchAndUpdateCoursesUpdateQueueRepository = scope.ServiceProvider.GetRequiredService<IFetchAndUpdateCoursesUpdateQueueItemRepository>();
                    var coursesGenerator = scope.ServiceProvider.GetRequiredService<ICoursesGenerator>();
                    var catalogUpdaterViaZipArchive = scope.ServiceProvider.GetRequiredService<ICatalogUpdaterViaZipArchive>();
                    var ccatGenerator = scope.ServiceProvider.GetRequiredService<ICcatGenerator>();
                    var updateModuleRunner = scope.ServiceProvider.GetRequiredService<IUpdateModuleRunner>();
                    var zipArchiveService = scope.ServiceProvider.GetRequiredService<IZipArchiveService>();

                    var manualCancellationTokenProvider = scope.ServiceProvider.GetRequiredService<IManualCancellationTokenProvider>();

                    var token = manualCancellationTokenProvider.Fetch();

                    // A token that is already canceled is swapped for a fresh one; otherwise the
                    // linked token below would be canceled from the start and the inner loop would
                    // never run.
                    if (token.IsCancellationRequested) {
                        token = manualCancellationTokenProvider.Reset();
                    }

                    // Either host shutdown or the manual token ends the inner loop. After that the
                    // outer loop builds a new scope and fetches the token again.
                    using var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(stoppingToken, token);

                    var cancellationToken = cancellationTokenSource.Token;

                    while (!cancellationToken.IsCancellationRequested) {
                        _log.CollectLogs($"An unsuccessful receiving a message[batch_count].", logBatch);

                        if (!immediatelyStop) {
                            // Skipped after an immediate-stop error, so the waiting item is failed
                            // without delay. Cancellation during the wait throws and is handled by
                            // the catch below.
                            await Task.Delay(_configuration.CoursesUpdateBackgroundWaitMilliseconds, cancellationToken);
                        }

                        var coursesUpdateQueueItem = await fetchAndUpdateCoursesUpdateQueueRepository.FetchAsync(cancellationToken).ConfigureAwait(false);

                        // Nothing queued: clear the error counters and poll again after the delay.
                        if (coursesUpdateQueueItem == null) {
                            errorsCountInARow = 0;
                            immediatelyStop = false;
                            errorsCount = 0;

                            continue;
                        }

                        _log.CollectLogs($"An unsuccessful receiving a message[batch_count].", logBatch);

                        // For example, a 31st exception with no reset in between, a second code-1
                        // exception since the last reset, or a single error accepted by
                        // ImmediatelyStopAfterError fails this item with the last errorCode
                        // instead of retrying its stage. The counters are then cleared, so the
                        // next item starts clean.
                        if (errorsCount > 30 || errorsCountInARow >= 2 || immediatelyStop) {
                            coursesUpdateQueueItem.RemoveZipArchiveAndMainDirectory();
                            coursesUpdateQueueItem.Status = CoursesUpdateQueueItemStatus.Failed;
                            coursesUpdateQueueItem.Error = errorCode;

                            await fetchAndUpdateCoursesUpdateQueueRepository.UpdateAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            errorsCountInARow = 0;
                            immediatelyStop = false;
                            errorsCount = 0;
                            errorCode = 0;

                            continue;
                        }

                        // Each check below tests the status set just before it. A Created item can
                        // therefore run every stage in one pass, while an item fetched mid-chain
                        // starts at its stored status.
                        cancellationToken.ThrowIfCancellationRequested();

                        if (coursesUpdateQueueItem.Status == CoursesUpdateQueueItemStatus.Created) {
                            // If a stage throws, the status is not advanced and the item is not
                            // saved, so the stage stays pending.
                            await courseUpdateStarter.StartAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            coursesUpdateQueueItem.Status = CoursesUpdateQueueItemStatus.Started;

                            await fetchAndUpdateCoursesUpdateQueueRepository.UpdateAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            errorsCountInARow = 0;
                            immediatelyStop = false;
                            errorsCount = 0;
                        }

                        cancellationToken.ThrowIfCancellationRequested();

                        if (coursesUpdateQueueItem.Status == CoursesUpdateQueueItemStatus.Started) {
                            await coursesDownloader.DownloadAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            coursesUpdateQueueItem.Status = CoursesUpdateQueueItemStatus.Downloaded;

                            await fetchAndUpdateCoursesUpdateQueueRepository.UpdateAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            errorsCountInARow = 0;
                            immediatelyStop = false;
                            errorsCount = 0;
                        }

                        cancellationToken.ThrowIfCancellationRequested();

                        if (coursesUpdateQueueItem.Status == CoursesUpdateQueueItemStatus.Downloaded) {
                            zipArchiveService.Unzip(coursesUpdateQueueItem);

                            coursesUpdateQueueItem.Status = CoursesUpdateQueueItemStatus.Unzipped;

                            await fetchAndUpdateCoursesUpdateQueueRepository.UpdateAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            errorsCountInARow = 0;
                            immediatelyStop = false;
                            errorsCount = 0;
                        }

                        cancellationToken.ThrowIfCancellationRequested();

                        if (coursesUpdateQueueItem.Status == CoursesUpdateQueueItemStatus.Unzipped) {
                            await coursesGenerator.GenerateAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            coursesUpdateQueueItem.Status = CoursesUpdateQueueItemStatus.CoursesGenerated;

                            await fetchAndUpdateCoursesUpdateQueueRepository.UpdateAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            errorsCountInARow = 0;
                            immediatelyStop = false;
                            errorsCount = 0;
                        }

                        cancellationToken.ThrowIfCancellationRequested();

                        if (coursesUpdateQueueItem.Status == CoursesUpdateQueueItemStatus.CoursesGenerated) {
                            var events = await catalogUpdaterViaZipArchive.UpdateAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            // An item with no courses ends at NothingToUpdate. That status matches
                            // none of the later checks, so ccat generation and the update module
                            // are skipped for it.
                            coursesUpdateQueueItem.Status = coursesUpdateQueueItem.Courses.Any() ? CoursesUpdateQueueItemStatus.CatalogUpdated : CoursesUpdateQueueItemStatus.NothingToUpdate;

                            // The events returned by the catalog update are handed to the
                            // repository together with the status change.
                            await fetchAndUpdateCoursesUpdateQueueRepository.UpdateAsync(coursesUpdateQueueItem, cancellationToken, events).ConfigureAwait(false);

                            errorsCountInARow = 0;
                            immediatelyStop = false;
                            errorsCount = 0;
                        }

                        cancellationToken.ThrowIfCancellationRequested();

                        if (coursesUpdateQueueItem.Status == CoursesUpdateQueueItemStatus.CatalogUpdated) {
                            await ccatGenerator.GenerateAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            coursesUpdateQueueItem.Status = CoursesUpdateQueueItemStatus.CcatGenerated;

                            await fetchAndUpdateCoursesUpdateQueueRepository.UpdateAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            errorsCountInARow = 0;
                            immediatelyStop = false;
                            errorsCount = 0;
                        }

                        cancellationToken.ThrowIfCancellationRequested();

                        if (coursesUpdateQueueItem.Status == CoursesUpdateQueueItemStatus.CcatGenerated) {
                            // Runs synchronously, unlike the other stages.
                            updateModuleRunner.Update(coursesUpdateQueueItem);

                            coursesUpdateQueueItem.Status = CoursesUpdateQueueItemStatus.Updated;

                            await fetchAndUpdateCoursesUpdateQueueRepository.UpdateAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

                            errorsCountInARow = 0;
                            immediatelyStop = false;
                            errorsCount = 0;
                        }
                    }
                } catch (Exception ex) {
                    // Exceptions from fetching, any stage, saving and the cancellation checks all
                    // land here. The scope is disposed, and the outer loop opens a new one.
                    ++errorsCount;

                    errorCode = ErrorCodes.FetchBy(ex);

                    // Only code 1 counts toward errorsCountInARow; other codes raise errorsCount
                    // alone.
                    if (errorCode == 1) {
                        ++errorsCountInARow;
                    }

                    // Overwritten on every exception, so only the latest error code decides
                    // whether the next item is failed without waiting.
                    immediatelyStop = ImmediatelyStopAfterError(errorCode);

                    _log.CollectLogs($"An unsuccessful receiving a message[batch_count].", logBatch, ex);
                }
            }
        }

        /// <summary>
        /// Returns true for the blacklist, invalid timestamp and canceled error codes. Any of these
        /// makes the loop fail the next fetched item at once, skipping the delay.
        /// </summary>
        private static bool ImmediatelyStopAfterError(int errorCode) {
            return errorCode == ErrorCodes.BlacklistBunErrorCode || errorCode == ErrorCodes.InvalidTimestampErrorCode || errorCode == ErrorCodes.Canceled;
        }
    }
}
