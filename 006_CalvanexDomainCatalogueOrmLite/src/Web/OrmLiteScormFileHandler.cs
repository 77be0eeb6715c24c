/*
 * Serves files from inside course packages for two URL forms: a SCORM form carrying a numeric
 * material id, and a training form carrying a container id plus a training code. ProcessRequest
 * matches the raw URL, resolves the id to a Course through a static cache backed by the course
 * repository, and loads a material facade by the course's file name. It then answers 304 when
 * If-Modified-Since is not older than the material, and otherwise streams the internal file found
 * under "/scorms/data/". The static id-to-course map is shared by all handler instances in the
 * process.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Web
{
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;
    using Calvanex.Core;
    using Calvanex.Courses;
    using Calvanex.Domain.Catalogue.Entities;
    using JALNOTIX.Core;
    using JALNOTIX.Core.Web;
    using JALNOTIX.Core.Web.Hosting;

    /// <summary>
    /// Обработчик SCORM модулей курсов.
    /// </summary>
    public sealed class OrmLiteScormFileHandler : IHttpAsyncHandler
    {
        /// <summary>
        /// Карта соответствия СДО материала и курса.
        /// <para>Ключ - идентификатор материала, значение - курс.</para>
        /// </summary>
        private static readonly ConcurrentDictionary<int, Course> MaterialMapping = new ConcurrentDictionary<int, Course>();

        /// <summary>
        /// Регулярное выражение для определения запроса к SCORM-модулю. 
        /// </summary>
        private static readonly Regex ScormModuleUrl = new Regex(@"^/?!/scorms\.ecp/(?<scormId>\d+)/(?<path>.+)");

        /// <summary>
        /// Регулярное выражение для определения запроса к модулю тренинга. 
        /// </summary>
        private static readonly Regex iTraningsUrl = new Regex(@"^/?!/itranings\.ecp/(?<containerId>\d+)/(?<traningCode>[^/]+)/(?<path>.+)");

        /// <summary>
        /// Расширения файлов для кэширования.
        /// </summary>
        private static readonly string[] CacheableTypes = new[]
        {
            ".bmp",
            ".css",
            ".gif",
            ".html",
            ".jpg",
            ".js",
            ".png",
            ".swf",
            ".xml",
            ".svg",
            ".ttf",
            ".woff",
            ".pdf",
            ".ico",
            ".txt",
            ".rtf",
            ".ppt",
            ".jpeg",
            ".jpe"
        };

        /// <summary>
        /// Bound to ProcessRequest in the constructor; BeginProcessRequest and EndProcessRequest
        /// call BeginInvoke and EndInvoke on this one instance, so the synchronous method runs as
        /// the asynchronous handler body.
        /// </summary>
        private readonly Action<HttpContext> _processRequest;

        /// <summary>
        /// Репозиторий курсов.
        /// </summary>
        private readonly ICourseRepository _courseRepository;

        /// <summary>
        /// Репозиторий фасадов курсов.
        /// </summary>
        private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;

        /// <summary>
        /// Репозиторий фасадов тренингов.
        /// </summary>
        private readonly global::Calvanex.Core.IMaterialRepository<ITrainingFacade> _trainingRepository;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="courseRepository">Репозиторий курсов.</param>
        /// <param name="facadeRepository">Репозиторий фасадов курсов.</param>
        /// <param name="trainingRepository">Репозиторий фасадов тренингов.</param>
        public OrmLiteScormFileHandler(ICourseRepository courseRepository, global::Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository, global::Calvanex.Core.IMaterialRepository<ITrainingFacade> trainingRepository)
        {
            if (courseRepository == null)
            {
                throw new ArgumentNullException("courseRepository");
            }

            if (facadeRepository == null)
            {
                throw new ArgumentNullException("facadeRepository");
            }

            if (trainingRepository == null)
            {
                throw new ArgumentNullException("trainingRepository");
            }

            _courseRepository = courseRepository;
            _facadeRepository = facadeRepository;
            _trainingRepository = trainingRepository;

            _processRequest = ProcessRequest;
        }

        /// <summary>
        /// Обработчик пригоден к повторному использованию.
        /// </summary>
        public bool IsReusable
        {
            // Returning true lets ASP.NET reuse one instance across requests; the instance holds
            // only readonly references and the static caches, with no per-request fields.
            get { return true; }
        }

        /// <summary>
        /// Обработка запроса.
        /// </summary>
        /// <param name="context">Контекст HTTP-приложения.</param>
        /// <exception cref="HttpException">HTTP-ошибка.</exception>
        public void ProcessRequest(HttpContext context)
        {
            // The SCORM pattern is tried first, e.g. "/!/scorms.ecp/42/index.html" gives scormId
            // "42" and path "index.html"; a URL matching neither pattern ends in 404.
            var match = ScormModuleUrl.Match(context.Request.RawUrl);
            if (!match.Success)
            {
                // e.g. "/!/itranings.ecp/7/T1/start.html" gives containerId "7", traningCode "T1"
                // and path "start.html"; the code cannot contain a slash.
                match = iTraningsUrl.Match(context.Request.RawUrl);
                if (!match.Success)
                {
                    throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
                }
            }

            // Makes HttpContext.Current refer to this request for the calls below, since this
            // method may run on a worker thread started through BeginProcessRequest.
            HttpContext.Current = context;

            IMaterialFacade material;
            DateTime timestamp;

            // Only the training pattern defines containerId, so a successful group here means the
            // second regex matched; in a SCORM match the group lookup returns an unsuccessful
            // group.
            if (match.Groups["containerId"].Success)
            {
                // это тренинг
                var containerIdString = Convert.ToString(match.Groups["containerId"]);
                int materialId;
                // The regex already allows only digits, so this mainly rejects ids too large for
                // int, e.g. "99999999999" fails TryParse and gives 404.
                if (string.IsNullOrEmpty(containerIdString) || !int.TryParse(containerIdString, out materialId))
                {
                    throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
                }

                var course = GetMaterialById(materialId);

                // A missing course and a course with a blank FileName both lead to 404.
                if (string.IsNullOrWhiteSpace(course?.FileName))
                {
                    throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
                }

                var traningCode = Convert.ToString(match.Groups["traningCode"]);
                // The container course's package is loaded as a course facade and the training is
                // looked up inside it by code; a null from either step leaves material null and
                // leads to the 404 below.
                material = _facadeRepository.Load(course.FileName)?.GetTrainingFacadeByCode(traningCode);               
            }
            else
            {
                var scormIdString = Convert.ToString(match.Groups["scormId"]);
                int materialId;
                if (string.IsNullOrEmpty(scormIdString) || !int.TryParse(scormIdString, out materialId))
                {
                    throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
                }

                var course = GetMaterialById(materialId);

                if (string.IsNullOrWhiteSpace(course?.FileName))
                {
                    throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
                }

                // A SCORM URL whose course is flagged as a training loads the package from the
                // training repository instead of the course facade repository.
                if (course.IsTraining)
                {
                    // Это тренинг, запросам модуля тренинга соответствует пустой SCORM-идентификатор - еще раз проваливаться в тренинги не нужно
                    material = _trainingRepository.Load(course.FileName);
                }
                else
                {
                    material = _facadeRepository.Load(course.FileName);
                }
            }

            if (material == null)
            {
                throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
            }

            // The timestamp returned here is used later as Last-Modified for cacheable files; when
            // a 304 is set, the method returns without writing a body.
            if (SendHeadersIfNotModified(context, material, out timestamp))
            {
                // Контроль "Если модифицирован"
                return;
            }

            var fullPath = Convert.ToString(match.Groups["path"]);
            if (string.IsNullOrWhiteSpace(fullPath))
            {
                throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
            }

            // UrlDecode would turn '+' into a space, so decoding runs only on paths without '+':
            // "a%20b.html" becomes "a b.html", while "a+b.html" is kept as it is.
            if (!fullPath.Contains('+'))
            {
                // Некоторые IIS обрезают плюсик до пробела, так что будем передавать закодированным.
                fullPath = HttpUtility.UrlDecode(fullPath);
            }

            // RawUrl includes the query string, so the path group can carry it; "index.html?x=1"
            // is cut to "index.html".
            var lastSlash = fullPath.IndexOf("?");
            if (lastSlash != -1)
            {
                fullPath = fullPath.Substring(0, lastSlash);
            }

            // e.g. "css/main.css" becomes "/scorms/data/css/main.css", the name passed to
            // GetInternalFile in TransmitFile.
            var remapedPath = "/scorms/data/" + fullPath;

            TransmitFile(context, material, remapedPath, timestamp);
        }

        /// <summary>
        /// Начало обработки запроса.
        /// </summary>
        /// <param name="context">Контекст HTTP-приложения.</param>
        /// <param name="cb">Метод обратного вызова.</param>
        /// <param name="extraData">Дополнительная информация, необходимая для обработки запроса.</param>
        public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData)
        {
            return _processRequest.BeginInvoke(context, cb, extraData);
        }

        /// <summary>
        /// Окончание обработки запроса.
        /// </summary>
        /// <param name="result">Асинхронный результат.</param>
        /// <exception cref="HttpException">HTTP-ошибка.</exception>
        public void EndProcessRequest(IAsyncResult result)
        {
            _processRequest.EndInvoke(result);
        }

        /// <summary>
        /// Передача контента.
        /// </summary>
        /// <param name="context">Контекст HTTP-приложения.</param>
        /// <param name="material">Материал.</param>
        /// <param name="fullPath">Полный путь.</param>
        /// <param name="lastModified">Время последнего обновления.</param>
        private static void TransmitFile(HttpContext context, IMaterialFacade material, string fullPath, DateTime lastModified)
        {
            // A missing entry is reported as 404 before the try block, so it is not turned into
            // the 403 below.
            var file = material.GetInternalFile(fullPath);
            if (file == null)
            {
                throw new HttpException(404, "Path '" + context.Request.FilePath + "' was not found.");
            }

            // Any failure while choosing the MIME type, opening or copying the file is rethrown as
            // 403 with the original exception inside.
            try
            {
                context.Response.ContentType = MIME.ByPath(fullPath);

                // The suffix test ignores case, so "Index.HTML" is cacheable; extensions not in
                // CacheableTypes, such as ".json", get no cache headers.
                var cacheable = CacheableTypes.Any(e => fullPath.EndsWith(e, StringComparison.OrdinalIgnoreCase));
                if (cacheable)
                {
                    context.Response.Cache.SetLastModified(lastModified);
                    context.Response.Cache.SetCacheability(HttpCacheability.Public);
                    // Expiry is midnight of the next local day, not 24 hours ahead: a file served
                    // at 23:00 expires one hour later.
                    context.Response.Cache.SetExpires(DateTime.Today.AddDays(1));
                }

                // The file is copied through a 128 KB buffer until Read returns 0, so the whole
                // file is never held in memory at once.
                var buffer = new byte[128 * 1024];
                using (var stream = file.Open())
                {
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        context.Response.OutputStream.Write(buffer, 0, read);
                    }

                    // Flushed inside the using block so buffered output is pushed before the
                    // source stream is disposed.
                    context.Response.OutputStream.Flush();
                }
            }
            catch (Exception ex)
            {
                throw new HttpException(403, "Forbidden.", ex);
            }
        }

        /// <summary>
        /// Отправка заголовка "Если модифицирован".
        /// </summary>
        /// <param name="context">Контекст HTTP-приложения.</param>
        /// <param name="material">Материал.</param>
        /// <param name="lastWriteTime">Время последнего обновления.</param>
        /// <returns>Контент отправлен.</returns>
        private static bool SendHeadersIfNotModified(HttpContext context, IMaterialFacade material, out DateTime lastWriteTime)
        {
            DateTime dt = material.LastModified;
            // Milliseconds are dropped because HTTP dates carry whole seconds; without this, a
            // write at 10:00:00.500 would compare later than a header of 10:00:00 and never
            // produce 304.
            lastWriteTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, 0);

            string headerIfModifiedSince = context.Request.Headers["If-Modified-Since"];
            if (headerIfModifiedSince != null)
            {
                // RFC1123-compatible date strings are supported, but seconds component cannot be zero
                try
                {
                    // The header is normalized by StaticFileHandler before parsing with the "r"
                    // (RFC 1123) format; any parse error is caught below and the request falls
                    // through to a full response.
                    headerIfModifiedSince = StaticFileHandler.FixRFC1123DateTimeString(headerIfModifiedSince);
                    DateTime ifModifiedSince = DateTime.ParseExact(headerIfModifiedSince, "r", null);
                    // The material time is treated as local time and converted to UTC before
                    // comparing; e.g. material at 10:00:05 UTC and header 10:00:05 gives 304,
                    // header 10:00:04 sends the file.
                    if (lastWriteTime.ToUniversalTime() <= ifModifiedSince)
                    {
                        // The content type comes from the request's FilePath, not from the file
                        // inside the package.
                        context.Response.ContentType = MIME.ByPath(context.Request.FilePath);
                        context.Response.StatusCode = (int)(System.Net.HttpStatusCode.NotModified);

                        return true;
                    }
                }
                catch
                {
                }
            }

            return false;
        }

        /// <summary>
        /// Получение курса по его СДО-идентификатору.
        /// </summary>
        /// <param name="id">СДО-идентификатор курса.</param>
        /// <returns>Экземпляр курса.</returns>
        private Course GetMaterialById(int id)
        {
            Course course;
            // A cache hit returns without a repository call; entries are never removed here, so a
            // course once loaded stays mapped for the life of the process.
            if (MaterialMapping.TryGetValue(id, out course))
            {
                return course;
            }

            course = _courseRepository.GetById(id);
            // Null results are not cached, so an unknown id queries the repository on every
            // request; if two requests race, GetOrAdd keeps the first stored Course and both get
            // that instance.
            return course == null ? null : MaterialMapping.GetOrAdd(id, course);
        }
    }
}
