/*
 * Serves files from inside SCORM course packages for URLs of the form /!/scorms.ecp/{id}/{path}. A
 * request resolves the numeric id to a course folder through a static cache backed by the course
 * repository. It then loads the course through the materials loader, and either answers 304 when
 * the client's copy is current or streams the requested file under /scorms/data/. The loader and
 * unit-of-work factory are static and set only by the constructor that takes the materials module,
 * so every handler instance shares them. Requests run asynchronously by invoking ProcessRequest
 * through a delegate.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Initialization;
using JALNOTIX.Core.Web;
using JALNOTIX.Core.Web.Hosting;

namespace Calvanex.Domain.LearningCenter.Mvc
{
    public sealed class EcpScormFileHandler : IHttpAsyncHandler
    {
        /// <summary>
        /// Maps a course id to its absolute course folder and is shared by all instances; only
        /// courses that were found stay in it.
        /// </summary>
        static readonly ConcurrentDictionary<int, string> _scormMapping = new ConcurrentDictionary<int,string>();
        /// <summary>
        /// Captures the digits after scorms.ecp as the course id, and the rest of the URL, query
        /// string included, as the path.
        /// </summary>
        static readonly Regex _scormModuleUrl = new Regex(@"^/?!/scorms.ecp/(?<scormId>\d+)/(?<path>.+)");
        /// <summary>
        /// Only files ending in one of these extensions, compared without case, get public caching
        /// headers.
        /// </summary>
        static readonly string[] _cacheableTypes = new string[] { ".bmp", ".css", ".gif", ".html", ".jpg", ".js", ".png", ".swf", ".xml" };
        static readonly IRepository<Course, int> _coursesRepo = Repository.Of<Course>();
        static IUnitOfWorkFactory _uowFactory;
        static Calvanex.Core.IMaterialRepository<ICourseFacade> _loader;

        readonly Action<HttpContext> _processRequest;

        /// <summary>
        /// The delegate lets BeginProcessRequest run ProcessRequest through BeginInvoke.
        /// </summary>
        public EcpScormFileHandler()
        {
            _processRequest = (HttpContext ctx) => this.ProcessRequest(ctx);
        }
        /// <summary>
        /// Sets the static factory and loader, so the last instance built with a module decides
        /// what every instance uses.
        /// </summary>
        public EcpScormFileHandler(CalvanexMaterialsModule module)
            : this()
        {
            _uowFactory = module.Database.UnitOfWorkFactory;
            _loader = module.Materials.CourseRepository;
        }

        static string GetScormPathById(int id)
        {
            // When a unit-of-work factory is set, the lookup opens its own read unit of work and
            // signals request begin and end to the lifecycle monitor, wrapping the repository call
            // like a request of its own. The finally block closes both even when the lookup
            // throws.
            string scormPath = _scormMapping.GetOrAdd(id, (n) =>
            {
                IUnitOfWork uow = null;
                if (_uowFactory != null)
                {
                    LifeCycleMonitor.NotifyHttpApplicationBeginRequest();
                    uow = _uowFactory.CreateRead();
                }
                try
                {
                    var course = _coursesRepo.GetById(id);
                    // The stored value is the platform root joined with "courses" and the course's
                    // relative Path; an unknown id gives null.
                    return (course != null) ? Path.Combine(PlatformPaths.Default.Root, "courses", course.Path) : null;
                }
                finally
                {
                    if (uow != null)
                    {
                        uow.Dispose();
                        LifeCycleMonitor.NotifyHttpApplicationEndRequest();
                    }
                }
            });
            // A course not found yet is not kept, so it is looked up again once it exists.
            if (scormPath == null)
                _scormMapping.TryRemove(id, out scormPath);
            return scormPath;
        }

        void TransmitFile(HttpContext context, ICourseFacade course, string fullPath, DateTime lastModified)
        {
            // A missing file is a 404 thrown before the try block, so it is not turned into the
            // 403 below.
            var file = course.CourseDirectory.GetFile(fullPath);
            if (file == null)
                throw new HttpException(404, "Path '" + context.Request.FilePath + "' was not found.");

            try
            {
                context.Response.ContentType = MIME.ByPath(fullPath);
                // Cacheable files get the course's modification time as Last-Modified, public
                // cacheability and an expiry of next midnight.
                if (_cacheableTypes.Any(e => fullPath.EndsWith(e, StringComparison.OrdinalIgnoreCase)))
                {
                    context.Response.Cache.SetLastModified(lastModified);
                    context.Response.Cache.SetCacheability(HttpCacheability.Public);
                    context.Response.Cache.SetExpires(DateTime.Today.AddDays(1));
                }
                // Copies in 128 KB chunks, so a large file is never held in memory whole.
                var buffer = new byte[128 * 1024];
                using (var stream = file.Open())
                {
                    int count;
                    while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                        context.Response.OutputStream.Write(buffer, 0, count);
                    context.Response.OutputStream.Flush();
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or writing the file reaches the client as 403, with
                // the cause kept as the inner exception.
                throw new HttpException(403, "Forbidden.", ex);
            }
        }

        bool SendHeadersIfNotModified(HttpContext context, ICourseFacade course, out DateTime lastWriteTime)
        {
            var modifyTime = course.LastModified;
            // Drops the milliseconds because HTTP dates carry whole seconds. Otherwise a time such
            // as 10:00:00.500 would always look newer than a header of 10:00:00, and no 304 would
            // be sent.
            lastWriteTime = new DateTime(modifyTime.Year, modifyTime.Month, modifyTime.Day, modifyTime.Hour, modifyTime.Minute, modifyTime.Second, 0);
            var ifmod = context.Request.Headers["If-Modified-Since"];
            if (ifmod != null)
            {
                try
                {
                    ifmod = StaticFileHandler.FixRFC1123DateTimeString(ifmod);
                    DateTime since = DateTime.ParseExact(ifmod, "r", null);
                    // The course time is converted to UTC before it is compared with the header's
                    // date. A time that is not newer gets a 304 with no body, and the true return
                    // stops ProcessRequest from sending the file.
                    if (lastWriteTime.ToUniversalTime() <= since)
                    {
                        context.Response.ContentType = MIME.ByPath(context.Request.FilePath);
                        context.Response.StatusCode = 304;
                        return true;
                    }
                }
                catch
                { }
            }
            // A missing or unparseable header falls through to a full response.
            return false;
        }

        public void ProcessRequest(HttpContext context)
        {
            var match = _scormModuleUrl.Match(context.Request.RawUrl);
            if (match == null)
                throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
            // Set because the async path runs this on a worker thread, where code reading
            // HttpContext.Current would otherwise not see this request.
            HttpContext.Current = context;

            var strScormId = Convert.ToString(match.Groups["scormId"]);
            int scormId;
            // Ids too large for int fail TryParse and give a 404.
            if (string.IsNullOrEmpty(strScormId) || !int.TryParse(strScormId, out scormId))
                throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
            string scormPath = GetScormPathById(scormId);
            if (scormPath == null)
                throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");

            // The course is loaded on every request; only the id-to-folder mapping is cached here.
            var scorm = _loader.Load(scormPath);
            if (scorm == null)
                throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");

            DateTime lastWriteTime;
            if (!this.SendHeadersIfNotModified(context, scorm, out lastWriteTime))
            {
                string path = Convert.ToString(match.Groups["path"]);
                if (string.IsNullOrWhiteSpace(path))
                    throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
                // RawUrl keeps the query string, so it is cut off before unescaping. For
                // /!/scorms.ecp/12/pages/a%20b.html?x=1, the path becomes pages/a b.html and the
                // file requested is /scorms/data/pages/a b.html.
                var idx = path.IndexOf("?");
                if (idx != -1)
                    path = path.Substring(0, idx);
                path = Uri.UnescapeDataString(path);
                string filePath = string.Format("/scorms/data/{0}", path);
                this.TransmitFile(context, scorm, filePath, lastWriteTime);
            }
        }

        /// <summary>
        /// One instance can serve many requests, since its only instance field is the readonly
        /// delegate.
        /// </summary>
        public bool IsReusable { get { return true; } }

        public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData)
        {
            return _processRequest.BeginInvoke(context, cb, extraData);
        }
        public void EndProcessRequest(IAsyncResult result)
        {
            _processRequest.EndInvoke(result);
        }
    }
}
