/*
 * Uploads a local XML data file to an HTTP endpoint as a zipped multipart POST and interprets the
 * XML reply. PushAsync builds the request with a timeout and optional proxy. ZipDataFileAsync
 * packs the source into a .olot archive beside it. SendDataFileAsync writes a request XML part
 * with the decrypted API key, followed by the archive part. WaitResponseAsync maps the HTTP status
 * and the parsed reply to Success or Failed. Both files are deleted only after a response has been
 * read; an exception becomes a Failed status with the exception text and leaves them in place.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Calvanex.Sink.Domain.Dtos;
using Calvanex.Sink.Domain.Entities;

namespace Calvanex.Sink.Domain.Implementations
{
    public class DefaultPushRosMinTrudService : IPushRosMinTrudService
    {
        private readonly IWebProxyFactory _webProxyFactory;

        public DefaultPushRosMinTrudService(IWebProxyFactory webProxyFactory)
        {
            _webProxyFactory = webProxyFactory;
        }

        public async Task<(SendHttpFileStatus status, string description)> PushAsync(PushRosMinTrudPackageEvent e, CancellationToken cancellationToken)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(e.Url);
                request.Method = "POST";
                request.KeepAlive = true;
                if (e.TimeoutInSeconds > 0)
                {
                    request.Timeout = e.TimeoutInSeconds * 1000;
                }

                var proxy = _webProxyFactory.Make();
                if (proxy != null)
                {
                    request.Proxy = proxy;
                }

                // Only the extension changes, so out/batch.xml gets its archive at out/batch.olot.
                // An older archive at that path is removed first.
                var dataFilePath = Path.ChangeExtension(e.FilePath, ".olot");
                
                if (File.Exists(dataFilePath))
                {
                    File.Delete(dataFilePath);
                }

                await ZipDataFileAsync(e.FilePath, dataFilePath, cancellationToken);
                await SendDataFileAsync(request, e.EncryptedApiKey, dataFilePath, cancellationToken);
                var result = await WaitResponseAsync(request);
                // Deletion runs for both Success and Failed results, as long as a response was
                // read.
                TryDelete(e.FilePath);
                TryDelete(dataFilePath);
                return result;
            }
            catch (Exception exception)
            {
                return (SendHttpFileStatus.Failed, exception.ToString());
            }
        }

        /// <summary>
        /// Writes one entry, Data.xml, at the smallest compression size. The using declarations
        /// dispose in reverse order: the entry stream, then the archive, which writes the zip
        /// directory, then both files. The archive is therefore complete when the method returns
        /// and before it is read for sending.
        /// </summary>
        private static async Task ZipDataFileAsync(string sourcePath, string targetPath, CancellationToken cancellationToken)
        {
            await using var targetStream = File.Create(targetPath);
            await using var sourceStream = File.OpenRead(sourcePath);
            using var archive = new ZipArchive(targetStream, ZipArchiveMode.Create, leaveOpen: true);
            var dataEntry = archive.CreateEntry("Data.xml", CompressionLevel.SmallestSize);
            await using var entryStream = dataEntry.Open();
            await sourceStream.CopyToAsync(entryStream, cancellationToken);
        }

        private static async Task SendDataFileAsync(WebRequest request, string encryptedApiKey, string dataFilePath, CancellationToken cancellationToken)
        {
            var boundary = $"---------------------------{Guid.NewGuid()}";
            request.ContentType = "multipart/form-data; boundary=" + boundary;

            var beginBoundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
            var endBoundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--");
            var requestFileContentDispositionBytes = Encoding.UTF8.GetBytes("Content-Disposition: form-data; name=\"request\"; filename=\"request.xml\"\r\n");
            var requestFileContentTypeBytes = Encoding.UTF8.GetBytes("Content-Type: application/xml\r\n\r\n");
            var dataFileContentDispositionBytes = Encoding.UTF8.GetBytes("Content-Disposition: form-data; name=\"data\"; filename=\"Data.olot\"\r\n");
            var dataFileContentTypeBytes = Encoding.UTF8.GetBytes("Content-Type: application/octet-stream\r\n\r\n");

            // The request part carries the API key and sets NeedSend to false. A decryption
            // failure throws and ends in the catch of PushAsync.
            var requestFileBytes = Encoding.UTF8.GetBytes("<Request>\r\n\t<ApiKey>" 
                                                          + Security.DecryptRosMinTrudApiKey(encryptedApiKey) 
                                                          + "</ApiKey>\r\n\t<NeedSend>false</NeedSend>\r\n</Request>");

            await using Stream requestStream = await request.GetRequestStreamAsync();
            await requestStream.WriteAsync(beginBoundaryBytes, 0, beginBoundaryBytes.Length, cancellationToken);
            await requestStream.WriteAsync(requestFileContentDispositionBytes, 0, requestFileContentDispositionBytes.Length, cancellationToken);
            await requestStream.WriteAsync(requestFileContentTypeBytes, 0, requestFileContentTypeBytes.Length, cancellationToken);
            await requestStream.WriteAsync(requestFileBytes, 0, requestFileBytes.Length, cancellationToken);
            // The same begin boundary opens the second part, named data, whose content is the
            // archive bytes.
            await requestStream.WriteAsync(beginBoundaryBytes, 0, beginBoundaryBytes.Length, cancellationToken);
            await requestStream.WriteAsync(dataFileContentDispositionBytes, 0, dataFileContentDispositionBytes.Length, cancellationToken);
            await requestStream.WriteAsync(dataFileContentTypeBytes, 0, dataFileContentTypeBytes.Length, cancellationToken);
            await SendDataFileAsync(requestStream, dataFilePath, cancellationToken);
            await requestStream.WriteAsync(endBoundaryBytes, 0, endBoundaryBytes.Length, cancellationToken);
        }

        /// <summary>
        /// Copies the archive file into the already open request body, between the data part's
        /// headers and the closing boundary.
        /// </summary>
        private static async Task SendDataFileAsync(Stream requestStream, string dataFilePath, CancellationToken cancellationToken)
        {
            await using var sourceStream = File.OpenRead(dataFilePath);
            await sourceStream.CopyToAsync(requestStream, cancellationToken);
        }

        /// <summary>
        /// A non-200 status fails with the body text. A 200 body is parsed as XML, so a non-XML
        /// body throws and becomes Failed in PushAsync. If nothing was parsed, or the reply has
        /// neither Error nor Response, the push succeeds. An Error with a StatusCode of 400 fails
        /// with its Message, while an Error carrying 200 still succeeds.
        /// </summary>
        private static async Task<(SendHttpFileStatus status, string description)> WaitResponseAsync(WebRequest request)
        {
            var (statusCode, body) = await ReadResponseAsync(request);
            if (statusCode != HttpStatusCode.OK)
            {
                return (SendHttpFileStatus.Failed, body);
            }

            var response = DeserializeResponse<SendRosMinTrudPackageResponseContainer>(body);
            if (response == null || response.Error == null && response.Response == null)
            {
                return (SendHttpFileStatus.Success, body);
            }

            return response.Error != null && response.Error.StatusCode != 200 
                ? (SendHttpFileStatus.Failed, response.Error.Message) 
                : (SendHttpFileStatus.Success, body);
        }

        /// <summary>
        /// Reads the whole body as text and substitutes the status description when the body is
        /// blank. A 4xx or 5xx status instead throws WebException from GetResponseAsync.
        /// </summary>
        private static async Task<(HttpStatusCode code, string body)> ReadResponseAsync(WebRequest request)
        {
            using var receivedResponse = await request.GetResponseAsync();
            var response = (HttpWebResponse) receivedResponse;
            await using var responseStream = response.GetResponseStream();
            if (responseStream == null)
            {
                return (response.StatusCode, response.StatusDescription);
            }
            
            using var responseStreamReader = new StreamReader(responseStream);
            var responseBody = await responseStreamReader.ReadToEndAsync();
            var resultBody = !string.IsNullOrWhiteSpace(responseBody) 
                ? responseBody 
                : response.StatusDescription;
            
            return (response.StatusCode, resultBody);
        }

        /// <summary>
        /// Converts the XML to JSON with Newtonsoft's XML node conversion, root element included,
        /// and binds that JSON to T. T must match that JSON shape.
        /// </summary>
        private static T DeserializeResponse<T>(string xml)
        {
            var xmlDocument = new System.Xml.XmlDocument();
            xmlDocument.LoadXml(xml);
            var json = JsonConvert.SerializeXmlNode(xmlDocument);
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Swallows every exception, so a file that is locked or already gone cannot turn a
        /// finished push into a failure.
        /// </summary>
        private static void TryDelete(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception)
            {
            }
        }

    }
}
