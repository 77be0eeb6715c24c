/*
 * Reports whether a URL answers a GET with status 200, turning every failure into false so callers
 * need no exception handling; non-200 replies and errors are logged as warnings.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Extensions.Logging;

using Calvanex.Supervisor.Domain;

namespace Calvanex.Supervisor.Domain.Implementations
{
    public class AvailabilityCheckerBasedOnHttpClient : IAvailabilityChecker
    {
        /// <summary>
        /// The client is supplied from outside, so its timeout and handlers apply to every ping.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly ILogger _log;

        public AvailabilityCheckerBasedOnHttpClient(HttpClient httpClient, ILogger log)
        {
            _httpClient = httpClient;
            _log = log;
        }

        public async Task<bool> PingAsync(string url, CancellationToken token)
        {
            try
            {
                using HttpResponseMessage response = await _httpClient.GetAsync(url, token);
                
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    _log.LogWarning($"Response status has been received [{response.StatusCode}] while ping [{url}].");
                }
                
                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (OperationCanceledException)
            {
                // Cancellation returns false without a log; HttpClient also reports its own
                // timeout this way, so a timed-out ping is silent.
                return false;
            }
            catch (Exception e)
            {
                _log.LogWarning($"An error has occurred while ping [{url}]: [{e}].");
                
                return false;
            }
       }
    }
}
