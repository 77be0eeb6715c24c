/*
 * Downloads the catalog JSON from the configured URL into a new uniquely named file in the catalog
 * directory, then records an update-catalog event pointing at that file. One static semaphore lets
 * only one download run at a time.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;

namespace Calvanex.Sub.Domain.Implementations
{
    public class DefaultCatalogUpdaterViaInternet : ICatalogUpdaterViaInternet
    {
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IEventRepository _eventRepository;
        private readonly ISubConfiguration _configuration;

        /// <summary>
        /// Static, so it is shared by every instance and at most one catalog download runs at a
        /// time in the process.
        /// </summary>
        private static readonly SemaphoreSlim _sem = new(1, 1);

        public DefaultCatalogUpdaterViaInternet(IHttpClientFactory httpClientFactory, IEventRepository eventRepository, ISubConfiguration configuration)
        {
            _httpClientFactory = httpClientFactory;
            _eventRepository = eventRepository;
            _configuration = configuration;
        }

        /// <exception cref="System.OperationCanceledException"></exception>
        /// <exception cref="HttpRequestException"> В случае ошибки выполнения запроса или "плохого" ответа на запрос </exception>
        public async Task UpdateViaInternetAsync(CancellationToken cancellationToken)
        {
            // The wait sits outside try, so cancellation while waiting throws without calling
            // Release for a slot never taken.
            await _sem.WaitAsync(cancellationToken);
            try
            {
                using var client = _httpClientFactory.CreateClient(_configuration.HttpClientName);
                var url = _configuration.CatalogDownloadUrl;
                // ResponseHeadersRead returns once headers arrive, so the body is streamed to disk
                // rather than buffered. EnsureSuccessStatusCode throws HttpRequestException on a
                // non-success status before any file is created.
                using var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                response.EnsureSuccessStatusCode();
                var path = Path.Combine(_configuration.CatalogDirPath, $"catalog-{Guid.NewGuid()}.json");
                await using var output = File.OpenWrite(path);
                await response.Content.CopyToAsync(output, cancellationToken).ConfigureAwait(false);

                await _eventRepository.AddAsync(Event.MakeUpdateCatalogEvent(path), cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                _sem.Release();
            }
        }
    }
}
