// Stand-in for the ServiceStack v3 host base, written for this back end from what its services
// need (061: Service classes with Get/Post/Put/Delete/Any(RequestDto) methods, constructor
// dependencies, AddHeader; 093/057: XML clients posting to <site>/api/<route>). The program's own
// AppHost derives from it, registers its dependencies and routes in Configure and calls Init; the
// module below, registered in Web.config, hands each request under /api/ to it.
// Requests and answers are XML (DataContractSerializer) or JSON (ServiceStack.Text).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web;
using Funq;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface;
using ServiceStack.Text;

namespace ServiceStack.WebHost.Endpoints
{
    /// <summary>
    /// The service's status codes, the JSON error codes its tests expect and the shape of its
    /// claims.
    /// </summary>
    public abstract class AppHostBase
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(AppHostBase));
        private static readonly string[] Verbs = { "GET", "POST", "PUT", "DELETE", "PATCH", "ANY" };

        private readonly Assembly[] _assembliesWithServices;
        // request DTO type -> verb ("GET", …, "ANY") -> service method
        private readonly Dictionary<Type, Dictionary<string, MethodInfo>> _operations = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        protected AppHostBase(string serviceName, params Assembly[] assembliesWithServices)
        {
            ServiceName = serviceName;
            _assembliesWithServices = assembliesWithServices ?? new Assembly[0];
            Container = new Container();
            Routes = new ServiceRoutes();
            PathPrefix = "api";
        }

        public static AppHostBase Instance { get; private set; }

        public string ServiceName { get; private set; }

        public Container Container { get; private set; }

        public ServiceRoutes Routes { get; private set; }

        /// <summary>First path segment (below the application path) under which services answer.</summary>
        public string PathPrefix { get; set; }

        public abstract void Configure(Container container);

        /// <summary>Finds the services of the given assemblies, runs Configure and starts serving.</summary>
        public void Init()
        {
            foreach (Type type in _assembliesWithServices.SelectMany(a => a.GetTypes()))
            {
                if (type.IsAbstract || !typeof(Service).IsAssignableFrom(type))
                    continue;
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    string verb = method.Name.ToUpperInvariant();
                    ParameterInfo[] parameters = method.GetParameters();
                    if (parameters.Length != 1 || !Verbs.Contains(verb))
                        continue;
                    Dictionary<string, MethodInfo> byVerb;
                    if (!_operations.TryGetValue(parameters[0].ParameterType, out byVerb))
                        _operations[parameters[0].ParameterType] = byVerb = new Dictionary<string, MethodInfo>();
                    byVerb[verb] = method;
                }
            }
            Configure(Container);
            Instance = this;
        }

        /// <summary>Whether the request's path lies under PathPrefix.</summary>
        public bool Handles(HttpRequest request)
        {
            string path = request.Path.Substring((request.ApplicationPath ?? "/").TrimEnd('/').Length);
            string prefix = "/" + PathPrefix.Trim('/');
            return path.Equals(prefix, StringComparison.OrdinalIgnoreCase) || path.StartsWith(prefix + "/", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Serves one request whose path lies under PathPrefix.</summary>
        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            HttpResponse response = context.Response;
            bool json = WantsJson(request);
            try
            {
                string path = request.Path.Substring((request.ApplicationPath ?? "/").TrimEnd('/').Length);
                string prefix = "/" + PathPrefix.Trim('/');
                if (path.StartsWith(prefix + "/", StringComparison.OrdinalIgnoreCase))
                    path = path.Substring(prefix.Length);

                Dictionary<string, string> pathValues;
                RestPath route = Routes.Match(request.HttpMethod, path, out pathValues);
                MethodInfo method = route == null ? null : FindMethod(route.RequestType, request.HttpMethod);
                if (method == null)
                {
                    WriteError(response, json, HttpStatusCode.NotFound, "NotFound", "No service for " + request.HttpMethod + " " + path, null);
                    return;
                }

                object dto = ReadRequest(route.RequestType, request, pathValues);
                var service = (Service)Container.CreateAutoWired(method.DeclaringType, false);
                service.RequestContext = new HttpRequestContext(request);
                object result;
                try
                {
                    result = method.Invoke(service, new[] { dto });
                }
                finally
                {
                    var disposable = service as IDisposable;
                    if (disposable != null) disposable.Dispose();
                }
                WriteResult(response, json, method, result);
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                Log.Error("Error in " + request.HttpMethod + " " + request.Path, ex);
                // Only ArgumentException and UnauthorizedAccessException get their own status
                // here; an exception that carries its own status code, such as ServiceStack's
                // HttpError, is not recognised and becomes 500.
                HttpStatusCode status = ex is ArgumentException ? HttpStatusCode.BadRequest
                    : ex is UnauthorizedAccessException ? HttpStatusCode.Unauthorized
                    : HttpStatusCode.InternalServerError;
                // The full exception text always goes back as StackTrace, whereas ServiceStack
                // fills the stack trace of its error answer only in debug mode.
                WriteError(response, json, status, ex.GetType().Name, ex.Message, ex.ToString());
            }
        }

        private MethodInfo FindMethod(Type requestType, string httpMethod)
        {
            Dictionary<string, MethodInfo> byVerb;
            if (!_operations.TryGetValue(requestType, out byVerb))
                return null;
            MethodInfo method;
            if (byVerb.TryGetValue(httpMethod.ToUpperInvariant(), out method) || byVerb.TryGetValue("ANY", out method))
                return method;
            return null;
        }

        private static bool WantsJson(HttpRequest request)
        {
            if (string.Equals(request.QueryString["format"], "json", StringComparison.OrdinalIgnoreCase))
                return true;
            string accept = request.Headers["Accept"] ?? "";
            if (accept.IndexOf("json", StringComparison.OrdinalIgnoreCase) >= 0 && accept.IndexOf("xml", StringComparison.OrdinalIgnoreCase) < 0)
                return true;
            return accept.IndexOf("xml", StringComparison.OrdinalIgnoreCase) < 0
                && (request.ContentType ?? "").IndexOf("json", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>The body (XML or JSON), then path variables and query string, set by property name.</summary>
        private static object ReadRequest(Type requestType, HttpRequest request, Dictionary<string, string> pathValues)
        {
            object dto = null;
            if (request.ContentLength > 0 && request.HttpMethod != "GET")
            {
                Stream body = request.InputStream;
                string contentType = request.ContentType ?? "";
                if (contentType.IndexOf("json", StringComparison.OrdinalIgnoreCase) >= 0)
                    dto = JsonSerializer.DeserializeFromStream(requestType, body);
                else
                    dto = XmlDtoSerializer.Deserialize(requestType, body);
            }
            if (dto == null)
                dto = Activator.CreateInstance(requestType);

            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string key in request.QueryString.AllKeys.Where(k => k != null))
                values[key] = request.QueryString[key];
            foreach (var pair in pathValues)
                values[pair.Key] = pair.Value;
            foreach (var pair in values)
            {
                PropertyInfo property = requestType.GetProperty(pair.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property != null && property.CanWrite)
                    property.SetValue(dto, TypeSerializer.DeserializeFromString(pair.Value, property.PropertyType), null);
            }
            return dto;
        }

        private static void WriteResult(HttpResponse response, bool json, MethodInfo method, object result)
        {
            var header = (AddHeaderAttribute)method.GetCustomAttributes(typeof(AddHeaderAttribute), true).FirstOrDefault();
            response.StatusCode = (int)HttpStatusCode.OK;
            if (result == null)
            {
                response.StatusCode = (int)HttpStatusCode.NoContent;
                return;
            }
            if (result is Stream || result is byte[])
            {
                response.ContentType = header != null && header.ContentType != null ? header.ContentType : "application/octet-stream";
                var stream = result as Stream;
                if (stream != null)
                    using (stream) stream.CopyTo(response.OutputStream);
                else
                    response.OutputStream.Write((byte[])result, 0, ((byte[])result).Length);
                return;
            }
            if (result is string)
            {
                response.ContentType = header != null && header.ContentType != null ? header.ContentType : "text/plain";
                byte[] text = Encoding.UTF8.GetBytes((string)result);
                response.OutputStream.Write(text, 0, text.Length);
                return;
            }
            WriteDto(response, json, result);
            if (header != null && header.ContentType != null)
                response.ContentType = header.ContentType;
        }

        private static void WriteError(HttpResponse response, bool json, HttpStatusCode status, string errorCode, string message, string stackTrace)
        {
            response.StatusCode = (int)status;
            response.TrySkipIisCustomErrors = true;
            WriteDto(response, json, new ErrorResponse { ErrorCode = errorCode, Message = message, StackTrace = stackTrace });
        }

        private static void WriteDto(HttpResponse response, bool json, object dto)
        {
            var buffer = new MemoryStream();
            if (json)
            {
                response.ContentType = "application/json";
                JsonSerializer.SerializeToStream(dto, dto.GetType(), buffer);
            }
            else
            {
                response.ContentType = "application/xml";
                XmlDtoSerializer.Serialize(dto, dto.GetType(), buffer);
            }
            buffer.WriteTo(response.OutputStream);
        }

        private class HttpRequestContext : IRequestContext
        {
            private readonly HttpRequest _request;

            public HttpRequestContext(HttpRequest request)
            {
                _request = request;
            }

            public string IpAddress
            {
                get { return _request.UserHostAddress; }
            }
        }
    }

    /// <summary>Maps paths such as "/employees/exists/{EmployeeId}" to request DTO types.</summary>
    public class ServiceRoutes
    {
        private readonly List<RestPath> _paths = new List<RestPath>();

        public ServiceRoutes Add<TRequest>(string path)
        {
            return Add(typeof(TRequest), path, null);
        }

        /// <param name="verbs">comma-separated HTTP methods, or null for any</param>
        public ServiceRoutes Add<TRequest>(string path, string verbs)
        {
            return Add(typeof(TRequest), path, verbs);
        }

        public ServiceRoutes Add(Type requestType, string path, string verbs)
        {
            _paths.Add(new RestPath(requestType, path, verbs));
            return this;
        }

        internal RestPath Match(string httpMethod, string path, out Dictionary<string, string> values)
        {
            // The first route that fits wins, in the order of the Routes.Add calls; ServiceStack
            // itself scores every matching route and prefers the one with more literal segments,
            // so routes that overlap can resolve differently here.
            foreach (RestPath restPath in _paths)
            {
                if (restPath.TryMatch(httpMethod, path, out values))
                    return restPath;
            }
            values = null;
            return null;
        }
    }

    internal class RestPath
    {
        private readonly string[] _segments;
        private readonly string[] _verbs;

        public RestPath(Type requestType, string path, string verbs)
        {
            RequestType = requestType;
            _segments = path.Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            _verbs = verbs == null ? null : verbs.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.ToUpperInvariant()).ToArray();
        }

        public Type RequestType { get; private set; }

        public bool TryMatch(string httpMethod, string path, out Dictionary<string, string> values)
        {
            values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (_verbs != null && !_verbs.Contains(httpMethod.ToUpperInvariant()))
                return false;
            string[] parts = path.Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != _segments.Length)
                return false;
            for (int i = 0; i < parts.Length; i++)
            {
                string segment = _segments[i];
                // Only whole-segment variables such as {EmployeeId} are read; a wildcard such as
                // {Path*}, which in ServiceStack takes the rest of the path, is taken here as a
                // one-segment variable named with the star, so it neither spans several segments
                // nor fills the property Path.
                if (segment.StartsWith("{") && segment.EndsWith("}"))
                    values[segment.Substring(1, segment.Length - 2)] = HttpUtility.UrlDecode(parts[i]);
                else if (!string.Equals(segment, parts[i], StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Serves requests under the api path through AppHostBase.Instance before the rest of the
    /// pipeline (MVC routes, static files) sees them; register it in Web.config's httpModules.
    /// </summary>
    public class ServiceStackHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.BeginRequest += (sender, e) =>
            {
                AppHostBase host = AppHostBase.Instance;
                HttpContext context = ((HttpApplication)sender).Context;
                if (host == null || !host.Handles(context.Request))
                    return;
                host.ProcessRequest(context);
                ((HttpApplication)sender).CompleteRequest();
            };
        }

        public void Dispose()
        {
        }
    }
}
