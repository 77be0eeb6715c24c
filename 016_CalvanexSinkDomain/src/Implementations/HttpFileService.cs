/*
 * Posts an in-memory file to a URL as a single-part multipart form and reports whether the server
 * answered 200. The request stream is closed by its using block before the response is requested.
 * SendAsync has no catch, unlike the pull and push services. Network errors, error statuses raised
 * as WebException and invalid proxy addresses therefore reach the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Sink.Domain.ValueObjects;

namespace Calvanex.Sink.Domain.Implementations
{
    public class HttpFileService : IHttpFileService
    {
        private readonly IWebProxyFactory _webProxyFactory;

        public HttpFileService(IWebProxyFactory webProxyFactory)
        {
            _webProxyFactory = webProxyFactory;
        }
        
        public async Task<(SendHttpFileStatus status, string description)> SendAsync(SendHttpFileViaNetworkEvent e, CancellationToken cancellationToken)
        {
            var boundary = $"---------------------------{Guid.NewGuid()}";
            var request = ( HttpWebRequest ) WebRequest.Create( e.Url );
            request.Method = "POST";
            request.KeepAlive = true;
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            if (e.TimeoutInSeconds > 0)
            {
                request.Timeout = e.TimeoutInSeconds * 1000;
            }
            
            var proxy = _webProxyFactory.Make();
            if (proxy != null)
            {
                request.Proxy = proxy;
            }

            var beginBoundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
            // The event's FileName is both the form field name and the file name, and the part
            // carries no Content-Type header.
            var fileHeaderBytes = Encoding.UTF8.GetBytes($"Content-Disposition: form-data; name=\"{e.FileName}\"; filename=\"{e.FileName}\"\r\n\r\n");
            var endBoundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--");
            using (Stream requestStream = await request.GetRequestStreamAsync())
            {
                await requestStream.WriteAsync(beginBoundaryBytes, 0, beginBoundaryBytes.Length, cancellationToken);
                await requestStream.WriteAsync(fileHeaderBytes, 0, fileHeaderBytes.Length, cancellationToken);
                await requestStream.WriteAsync(e.File, 0, e.File.Length, cancellationToken);
                await requestStream.WriteAsync(endBoundaryBytes, 0, endBoundaryBytes.Length, cancellationToken);
            }

            using (var webResponse = ( HttpWebResponse ) await request.GetResponseAsync())
            {
                if (webResponse.StatusCode != HttpStatusCode.OK)
                {
                    // For example, a 202 reply gives "(Accepted): " followed by the server's
                    // reason phrase.
                    return (SendHttpFileStatus.Failed, $"({webResponse.StatusCode}): {webResponse.StatusDescription}");
                }
            }

            // Success always carries an empty description.
            return (SendHttpFileStatus.Success, "");
        }
    }
}
