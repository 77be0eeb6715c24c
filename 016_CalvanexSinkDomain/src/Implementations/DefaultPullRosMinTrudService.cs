/*
 * Downloads a result file from an HTTP endpoint. PullAsync builds a POST request with the event's
 * URL, timeout and optional proxy. SendRequestFileAsync writes a multipart body holding an XML
 * filter with the decrypted API key and protocol number. ReadResponseAsync then saves a 200
 * response body to the event's file path. The body stream must be closed before the response is
 * read, which the call order in PullAsync keeps. Failures and exceptions come back as a Failed
 * status with a text description instead of being thrown.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Sink.Domain.Entities;

namespace Calvanex.Sink.Domain.Implementations
{
    public class DefaultPullRosMinTrudService : IPullRosMinTrudService
    {
        private readonly IWebProxyFactory _webProxyFactory;

        public DefaultPullRosMinTrudService(IWebProxyFactory webProxyFactory)
        {
            _webProxyFactory = webProxyFactory;
        }

        public async Task<(SendHttpFileStatus status, string description)> PullAsync(PullRosMinTrudPackageEvent e, CancellationToken cancellationToken)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(e.Url);
                request.Method = "POST";
                request.KeepAlive = true;
                // The timeout is in milliseconds, so 30 seconds becomes 30000. Zero or a negative
                // value leaves the request's default timeout in place.
                if (e.TimeoutInSeconds > 0)
                {
                    request.Timeout = e.TimeoutInSeconds * 1000;
                }

                // A null proxy means the factory only adjusted the process-wide default proxy, so
                // the request is left as it was created.
                var proxy = _webProxyFactory.Make();
                if (proxy != null)
                {
                    request.Proxy = proxy;
                }
                
                await SendRequestFileAsync(request, e.EncryptedApiKey, e.ProtocolNumber, cancellationToken);
                var (statusCode, statusDescription) = await ReadResponseAsync(request, e.FilePath, cancellationToken);

                // Only exactly 200 counts as success. Other codes that reach here are Failed with
                // the server's text.
                var status = statusCode == HttpStatusCode.OK ? SendHttpFileStatus.Success : SendHttpFileStatus.Failed;
                return (status, statusDescription);
            }
            catch (Exception exception)
            {
                // HttpWebRequest reports 4xx and 5xx statuses by throwing WebException, so those
                // end here too, described by the full exception text.
                return (SendHttpFileStatus.Failed, exception.ToString());
            }
        }

        /// <summary>
        /// Writes one multipart part named request (request.xml): CRLF, two dashes and the
        /// boundary, the part headers, a blank line, the XML, then the closing boundary with
        /// trailing dashes. ContentType must be set before the request stream is obtained.
        /// </summary>
        private static async Task SendRequestFileAsync(WebRequest request, string encryptedApiKey, string protocolNumber, CancellationToken cancellationToken)
        {
            var boundary = $"---------------------------{Guid.NewGuid()}";
            request.ContentType = "multipart/form-data; boundary=" + boundary;

            var beginBoundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
            var endBoundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--");
            var requestFileContentDispositionBytes = Encoding.UTF8.GetBytes("Content-Disposition: form-data; name=\"request\"; filename=\"request.xml\"\r\n");
            var requestFileContentTypeBytes = Encoding.UTF8.GetBytes("Content-Type: application/xml\r\n\r\n");

            // A decryption failure throws here, and PullAsync turns it into a Failed result.
            var decryptedApiKey = Security.DecryptRosMinTrudApiKey(encryptedApiKey);
            var requestFileBytes = Encoding.UTF8.GetBytes($"<EducatedPersonFilter>\r\n\t<ApiKey>{decryptedApiKey}</ApiKey>\r\n    <PageSize>5000</PageSize>\r\n\t<ProtocolNumber>{protocolNumber}</ProtocolNumber>\r\n</EducatedPersonFilter>");

            await using Stream requestStream = await request.GetRequestStreamAsync();
            await requestStream.WriteAsync(beginBoundaryBytes, 0, beginBoundaryBytes.Length, cancellationToken);
            await requestStream.WriteAsync(requestFileContentDispositionBytes, 0, requestFileContentDispositionBytes.Length, cancellationToken);
            await requestStream.WriteAsync(requestFileContentTypeBytes, 0, requestFileContentTypeBytes.Length, cancellationToken);
            await requestStream.WriteAsync(requestFileBytes, 0, requestFileBytes.Length, cancellationToken);
            await requestStream.WriteAsync(endBoundaryBytes, 0, endBoundaryBytes.Length, cancellationToken);
        }

        /// <summary>
        /// Only a 200 response with a body stream writes to filePath, and it overwrites any
        /// existing file. Other replies leave the file untouched.
        /// </summary>
        private static async Task<(HttpStatusCode code, string description)> ReadResponseAsync(WebRequest request, string filePath, CancellationToken cancellationToken)
        {
            using WebResponse webResponse = await request.GetResponseAsync();
            var response = (HttpWebResponse)webResponse;
            await using var receiveStream = response.GetResponseStream();
            if (receiveStream == null)
            {
                return (response.StatusCode, response.StatusDescription);
            }
            
            if (response.StatusCode != HttpStatusCode.OK)
            {
                // The server's error text becomes the description, or the status description if
                // the body is blank.
                var body = await FetchBodyOrStatusDescriptionAsync(response, receiveStream);
                return (response.StatusCode, body);
            }
            
            await using FileStream output = File.Create(filePath);
            await receiveStream.CopyToAsync(output, cancellationToken);
            return (response.StatusCode, response.StatusDescription);
        }

        private static async Task<string> FetchBodyOrStatusDescriptionAsync(HttpWebResponse response, Stream responseStream)
        {
            using var responseStreamReader = new StreamReader(responseStream);
            var responseBody = await responseStreamReader.ReadToEndAsync();
            return !string.IsNullOrWhiteSpace(responseBody) ? responseBody : response.StatusDescription;
        }
    }
}
