/*
 * Fetches a URL as text with HTTP GET, retrying on any failure and returning null once the retry
 * limit is spent. Each failure is logged with its attempt number, and the thread sleeps between
 * attempts.
 */
using log4net;
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Calvanex.Notification.Email.Scheduler.Implementations
{
    /// <summary>
    ///     Defines <see cref="HttpClient" />.
    /// </summary>
    internal class HttpClient : IHttpClient
    {
        private readonly ILog _log;
        private readonly int _maxRetry;
        /// <summary>
        /// Passed to Thread.Sleep, so it is in milliseconds.
        /// </summary>
        private readonly int _waitBetwenRetries;

        /// <summary>
        ///     Initializes a new instance of the <see cref="HttpClient" />.
        /// </summary>
        /// <param name="log">Log.</param>
        /// <param name="maxRetry">Max retries of the same request.</param>
        /// <param name="waitBetwenRetries">Time between attempts of calling.</param>
        public HttpClient(ILog log, int maxRetry, int waitBetwenRetries)
        {
            _log = log;
            _maxRetry = maxRetry;
            _waitBetwenRetries = waitBetwenRetries;
        }

        /// <summary>
        ///     Makes HTTP GET request to url.
        /// </summary>
        /// <param name="url">Url.</param>
        /// <returns>Result of the request.</returns>
        public string Get(string url)
        {
            var retry = 0;
            while (true)
            {
                try
                {
                    var request = WebRequest.Create(url);
                    // Timeout is in milliseconds: 7,200,000 ms is two hours per attempt.
                    request.Timeout = 7200000; // 2 hours

                    var response = (HttpWebResponse)request.GetResponse();

                    // A non-OK status is turned into an exception, so it follows the same
                    // log-and-retry path as a network error.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        var message = string.Format("Response has status code: [{0}:{1}].", response.StatusCode,
                            response.StatusDescription);
                        response.Close();
                        throw new Exception(message);
                    }

                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        return reader.ReadToEnd();
                    }
                }
                catch (Exception e)
                {
                    _log.Error(string.Format("Retry: [{0}]. Exception has occurred during get [{1}]. Exception: [{2}]",
                        retry + 1, url, e));
                    // Counting example: with _maxRetry 3, attempts 1 and 2 fail and sleep, and
                    // attempt 3 fails and returns null without sleeping. A limit of 0 or 1 allows
                    // a single attempt.
                    retry++;
                    if (retry >= _maxRetry)
                    {
                        _log.Error("Max Retry.");
                        // Callers must handle null. Deserializer.TryDeserialize treats it as a
                        // failure.
                        return null;
                    }

                    Thread.Sleep(_waitBetwenRetries);
                }
            }
        }
    }
}
