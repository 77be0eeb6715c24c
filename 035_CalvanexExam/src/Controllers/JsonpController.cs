/*
 * Shared base for API controllers: wraps data in a JSONP result, reads the workplace token cookie,
 * reads whole files as text, and builds the service base URL. The token and link helpers use the
 * current Request, so they work only during a request. FetchServiceLink also reads
 * GlobalState.ProxyServerSettings, which EventStoreReducer replaces at run time.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Calvanex.Exam.Domain.Entities;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Calvanex.Exam.Controllers
{
    public abstract class JsonpController : ControllerBase
    {
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Captured once when the type is initialized; later changes to the working directory don't
        /// affect it.
        /// </summary>
        protected static readonly string CurentProcessDirectory = Directory.GetCurrentDirectory();

        protected JsonpController(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected static IActionResult Jsonp(string callback, object json)
        {
            return new JsonpResult(callback, json);
        }

        protected Guid GetWorkPlaceToken()
        {
            string? headerValue = Request.Cookies["WorkplaceToken"];
            // A missing or non-GUID cookie yields Guid.Empty rather than an exception.
            if (headerValue == null || !Guid.TryParse(headerValue, out var token))
            {
                return default;
            }

            return token;
        }

        protected static async Task<string> GetFileAsStringByAsync(params string[] filePaths)
        {
            StringBuilder sb = new StringBuilder();
            byte[] buffer = new byte[32768];
            // One decoder spans all reads, so a multi-byte character split across two buffers
            // still decodes.
            Decoder decoder = Encoding.Default.GetDecoder();
            char[] chars = new char[Encoding.Default.GetMaxCharCount(32768)];

            using (FileStream fileStream = new FileStream(Path.Combine(filePaths), FileMode.Open, FileAccess.Read, FileShare.Read, 32768, useAsync: true))
            {
                int bytesRead = 0;
                do
                {
                    // The loop decodes before it reads: the first pass decodes zero bytes, and
                    // each later pass decodes the previous chunk, until a read returns 0.
                    int charCount = decoder.GetChars(buffer, 0, bytesRead, chars, 0);
                    sb.Append(chars, 0, charCount);
                    bytesRead = await fileStream.ReadAsync(buffer, 0, 32768);
                }
                while (bytesRead != 0);
            }
            return sb.ToString();
        }

        protected static Task<string> GetCurrentFileAsStringByAsync(params string[] filePaths)
        {
            // Example: ("data", "a.json") becomes Path.Combine(workingDir, "data", "a.json").
            return GetFileAsStringByAsync(new[] { CurentProcessDirectory }.Concat(filePaths).ToArray());
        }

        protected string FetchServiceLink()
        {
            var proxyServerSettings = GlobalState.ProxyServerSettings;

            string serverPortString = proxyServerSettings.IsProxyServerPortDefined() ?
                $":{proxyServerSettings.DefaultNodeProxyServerPort}" : "";
            string serverProtocol = _configuration.GetValue<bool>(Consts.StrictHttps) ? "https" : Request.Scheme;

            // A proxied non-local default node overrides the request host, and its URL gets
            // exactly one slash before api-exam/.
            if (proxyServerSettings.IsNotLocalDefautNodeUrl() && proxyServerSettings.UseProxyServer)
            {
                return proxyServerSettings.DefaultNodeUrlViaProxy.TrimEnd('/') + "/api-exam/";
            }

            return proxyServerSettings.IsProxyServerUsed()
                ? $"{serverProtocol}://{Request.Host}{serverPortString}/api-exam/"
                : $"{serverProtocol}://{Request.Host}/";
        }
    }
}
