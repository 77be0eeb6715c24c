/*
 * Base for HTTP handlers that serve files named by a URL. The raw URL is matched against a regex,
 * and its "path" group, after GetFullPath, is passed to the hooks InterruptRequest, GetStream,
 * GetLastModified and GetMime. The content is then sent with public caching headers. A 304 is
 * returned instead when the client's If-Modified-Since is not older than the file. The
 * asynchronous entry points run the same ProcessRequest through a delegate.
 */
using System;
using System.IO;
using System.Web;
using System.Text.RegularExpressions;
using JALNOTIX.Core.Web;
using JALNOTIX.Core.Web.Hosting;

namespace Calvanex.Briefing
{
    /// <summary>
    /// Работа с файлами системы через обработчиков URL
    /// </summary>
    public abstract class SystemFileHandlerBase : IHttpAsyncHandler
    {
        private Action<HttpContext> _processRequest;
        private Regex _urlRegex;

        protected abstract DateTime GetLastModified(string path);
        protected abstract Stream GetStream(string path);

        protected SystemFileHandlerBase(string urlRegex)
        {
            // The delegate is stored so that BeginInvoke and EndInvoke pair up on one instance.
            // Because IsReusable is true, that instance serves many requests, and its fields are
            // set only here.
            _processRequest = ProcessRequest;
            _urlRegex = new Regex(urlRegex);
        }

        protected virtual string GetFullPath(string partialPath)
        {
            return partialPath;
        }

        protected virtual string GetMime(string path)
        {
            return MIME.ByPath(path);
        }

        protected virtual bool TransmitFileIfModified(HttpContext context, Stream stream, string mime, DateTime lastModified)
        {
            var response = context.Response;
            string modifiedSince = context.Request.Headers["If-Modified-Since"];

            if (modifiedSince != null)
            {
                // Any failure while parsing the header is swallowed, so an unreadable date falls
                // back to sending the whole file.
                try
                {
                    modifiedSince = StaticFileHandler.FixRFC1123DateTimeString(modifiedSince);

                    DateTime theirDate = DateTime.ParseExact(modifiedSince, "r", null);

                    // Both sides are compared in UTC. A file changed at 15:00:00 local time in
                    // UTC+3 and a header of 12:00:00 GMT are equal, which gives 304.
                    if (lastModified.ToUniversalTime() <= theirDate)
                    {
                        response.ContentType = mime;
                        response.StatusCode = 304;
                        return false;
                    }
                }
                catch { }
            }

            TransmitFile(context, stream, mime, lastModified);

            return true;
        }

        protected virtual void TransmitFile(HttpContext context, Stream stream, string mime, DateTime lastModified)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("path");
            }

            var response = context.Response;

            try
            {
                response.ContentType = mime;
                response.Cache.SetLastModified(lastModified);
                // Shared caches may store the response, and it expires at the start of the next
                // local day, whatever the file's age.
                response.Cache.SetCacheability(HttpCacheability.Public);
                response.Cache.SetExpires(DateTime.Today.AddDays(1));

                stream.CopyTo(response.OutputStream, 65535);
                response.OutputStream.Flush();
            }
            catch (Exception ex)
            {
                // Any failure while setting headers or copying the stream surfaces as HTTP 403,
                // with the original exception inside.
                throw new HttpException(403, "Forbidden.", ex);
            }
        }
        /// <summary>
        /// Прерывает обработку запроса, если нужно выполнить обработку самостоятельно<para/>
        /// если &quot;<c>true</c>&quot; - стандартная обработка выполнена не будет, если &quot;<c>false</c>&quot; - обработка выполняется стандартным методом
        /// </summary>
        /// <param name="context">Контект</param>
        /// <param name="path">Путь к файлу</param>
        /// <returns><c>true</c> - если обработка выполнена самостоятельно, иначе <c>false</c></returns>
        protected virtual bool InterruptRequest(HttpContext context, string path)
        {
            return false;
        }

        public virtual void ProcessRequest(HttpContext context)
        {
            var match = _urlRegex.Match(context.Request.RawUrl);

            if (match == null || !match.Success)
            {
                throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
            }

            // A missing "path" group yields an empty string through Convert.ToString, not null.
            string path = GetFullPath(Convert.ToString(match.Groups["path"]));

            if (InterruptRequest(context, path))
            {
                return;
            }

            using (Stream stream = GetStream(path))
            {
                if (stream == null)
                {
                    throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
                }

                DateTime date = GetLastModified(path);
                // Milliseconds are dropped because HTTP dates carry whole seconds. A file at
                // 12:00:00.750 would otherwise always compare newer than the echoed 12:00:00 and
                // never get 304. The rebuilt value has Unspecified kind, which ToUniversalTime
                // treats as local, so GetLastModified should return local time.
                date = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, 0);
                string mime = GetMime(path);

                TransmitFileIfModified(context, stream, mime, date);
            }
        }

        public virtual bool IsReusable
        {
            get
            {
                return true;
            }
        }
        public virtual IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData)
        {
            return _processRequest.BeginInvoke(context, cb, extraData);
        }

        public virtual void EndProcessRequest(IAsyncResult result)
        {
            if (!result.IsCompleted)
            {
                // EndInvoke also blocks, and it rethrows exceptions from ProcessRequest, such as
                // the 404 HttpException, to the caller.
                result.AsyncWaitHandle.WaitOne();
            }

            _processRequest.EndInvoke(result);
        }
    }
}
