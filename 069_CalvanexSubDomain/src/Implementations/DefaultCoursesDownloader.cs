/*
 * Downloads a queue item's course archive into a new GUID-named zip in the downloads directory,
 * after waiting as the item's response requires. Only a completed download sets ZipFilePath and
 * the end timestamp. Any failure deletes the partial file and rethrows.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain.Implementations
{
    public class DefaultCoursesDownloader : ICoursesDownloader
    {
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ISubConfiguration _configuration;

        public DefaultCoursesDownloader(IHttpClientFactory httpClientFactory, ISubConfiguration configuration)
        {
            _httpClientFactory = httpClientFactory;
            _configuration = configuration;
        }

        /// <exception cref="System.OperationCanceledException"></exception>
        /// <exception cref="HttpRequestException"> В случае ошибки выполнения запроса или "плохого" ответа на запрос </exception>
        public async Task DownloadAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken)
        {
            var zipFilePath = Path.Combine(_configuration.DownloadsDirPath, $"{Guid.NewGuid()}.zip");
            
            try
            {
                // The wait gets no cancellation token, so cancellation is only observed from the
                // HTTP request onward.
                await coursesUpdateQueueItem.Response.WaitIfNeededAsync(DateTime.UtcNow).ConfigureAwait(false);

                using var client = _httpClientFactory.CreateClient(_configuration.HttpClientName);
                // The request id is appended directly to the configured base URL.
                var url = _configuration.CoursesDownloadUrl + coursesUpdateQueueItem.Response.RequestId;
                using var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                response.EnsureSuccessStatusCode();
                await using var output = File.OpenWrite(zipFilePath);
                await using var reader = await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
                await reader.CopyToAsync(output, 10485760 /*10 mb*/, cancellationToken).ConfigureAwait(false);

                coursesUpdateQueueItem.ZipFilePath = zipFilePath;
                coursesUpdateQueueItem.ZipDownloadEndTimestamp = DateTime.UtcNow;
            }
            catch (Exception)
            {
                // The streams declared inside try are already disposed when catch runs, so the
                // file is closed before it is deleted. Cancellation is also caught here.
                RemoveZip(zipFilePath);
                throw;
            }
        }

        /// <summary>
        /// Swallows any delete error so that the original exception is the one rethrown.
        /// </summary>
        private static void RemoveZip(string zipFilePath)
        {
            try
            {
                File.Delete(zipFilePath);
            }
            catch (Exception) {}
        }
    }
}
