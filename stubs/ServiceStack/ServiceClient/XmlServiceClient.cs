// Stand-in for the ServiceStack v3 XML service client, written for this back end from its callers
// (027 ServiceClientBase, 093 and 057 clients): posts the request DTO as XML
// (DataContractSerializer) to baseUri + relative URL and reads the XML response DTO, or the raw
// body for Stream. An error answer becomes a WebServiceException carrying the server's error.
using System;
using System.IO;
using System.Net;
using ServiceStack.ServiceInterface;

namespace ServiceStack.ServiceClient.Web
{
    public class XmlServiceClient : IDisposable
    {
        public const string ContentType = "application/xml";

        public XmlServiceClient(string baseUri)
        {
            BaseUri = baseUri;
        }

        public string BaseUri { get; set; }

        public TResponse Post<TResponse>(string relativeOrAbsoluteUrl, object request)
        {
            return Send<TResponse>("POST", relativeOrAbsoluteUrl, request);
        }

        public TResponse Get<TResponse>(string relativeOrAbsoluteUrl)
        {
            return Send<TResponse>("GET", relativeOrAbsoluteUrl, null);
        }

        private string ToAbsoluteUrl(string url)
        {
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                return url;
            return (BaseUri ?? "").TrimEnd('/') + "/" + url.TrimStart('/');
        }

        private TResponse Send<TResponse>(string method, string url, object request)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(ToAbsoluteUrl(url));
            webRequest.Method = method;
            webRequest.Accept = ContentType;

            if (request != null)
            {
                webRequest.ContentType = ContentType;
                var body = new MemoryStream();
                XmlDtoSerializer.Serialize(request, request.GetType(), body);
                webRequest.ContentLength = body.Length;
                using (var requestStream = webRequest.GetRequestStream())
                    body.WriteTo(requestStream);
            }
            else if (method == "POST")
            {
                webRequest.ContentLength = 0;
            }

            try
            {
                using (var webResponse = (HttpWebResponse)webRequest.GetResponse())
                using (var responseStream = webResponse.GetResponseStream())
                {
                    var buffer = new MemoryStream();
                    responseStream.CopyTo(buffer);
                    buffer.Position = 0;
                    // A Stream answer here is the whole body copied into memory and rewound,
                    // whereas the ServiceStack client hands back the response stream itself.
                    if (typeof(TResponse) == typeof(Stream) || typeof(TResponse) == typeof(MemoryStream))
                        return (TResponse)(object)buffer;
                    if (typeof(TResponse) == typeof(byte[]))
                        return (TResponse)(object)buffer.ToArray();
                    if (buffer.Length == 0)
                        return default(TResponse);
                    return (TResponse)XmlDtoSerializer.Deserialize(typeof(TResponse), buffer);
                }
            }
            catch (WebException ex)
            {
                var errorResponse = ex.Response as HttpWebResponse;
                if (errorResponse == null)
                    throw;
                throw ToWebServiceException(errorResponse, ex);
            }
        }

        private static WebServiceException ToWebServiceException(HttpWebResponse errorResponse, WebException inner)
        {
            var wse = new WebServiceException(errorResponse.StatusDescription, inner)
            {
                StatusCode = (int)errorResponse.StatusCode,
                StatusDescription = errorResponse.StatusDescription,
            };
            string body;
            using (errorResponse)
            using (var reader = new StreamReader(errorResponse.GetResponseStream()))
                body = reader.ReadToEnd();
            wse.ResponseBody = body;
            try
            {
                var error = (ErrorResponse)XmlDtoSerializer.Deserialize(typeof(ErrorResponse), new MemoryStream(System.Text.Encoding.UTF8.GetBytes(body)));
                wse.ErrorCode = error.ErrorCode;
                wse.ErrorMessage = error.Message;
                wse.ServerStackTrace = error.StackTrace;
            }
            catch (Exception)
            {
                // The body is not an error DTO (e.g. a proxy's page): the status stands alone.
                wse.ErrorCode = ((HttpStatusCode)wse.StatusCode).ToString();
                wse.ErrorMessage = wse.StatusDescription;
            }
            return wse;
        }

        public void Dispose()
        {
        }
    }

    public class WebServiceException : Exception
    {
        public WebServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public int StatusCode { get; set; }
        public string StatusDescription { get; set; }
        public string ResponseBody { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string ServerStackTrace { get; set; }

        public override string Message
        {
            get { return ErrorMessage ?? base.Message; }
        }
    }
}
