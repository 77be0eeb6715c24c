using System;
using System.IO;
using System.Net;
using System.Text;
using ServiceStack.Text;

namespace Calvanex.Core.Web
{
    /// <summary>
    /// JSON calls from the program to its companion services (authentication, subscriptions,
    /// activity) on their configured addresses. A service that cannot be reached, or that answers
    /// with an HTTP error, gives a null response; the callers log that as "service is unavailable".
    /// </summary>
    public static class CalvanexHttpRequest
    {
        public static TResponse Post<TResponse>(string uri) where TResponse : class
        {
            return Send<TResponse>("POST", uri, null);
        }

        public static TResponse PostJson<TRequest, TResponse>(string uri, TRequest request) where TResponse : class
        {
            return Send<TResponse>("POST", uri, JsonSerializer.SerializeToString(request));
        }

        public static TResponse GetJson<TResponse>(string uri) where TResponse : class
        {
            return Send<TResponse>("GET", uri, null);
        }

        private static TResponse Send<TResponse>(string method, string uri, string json) where TResponse : class
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.Accept = "application/json";
            try
            {
                if (method == "POST")
                {
                    var body = Encoding.UTF8.GetBytes(json ?? string.Empty);
                    request.ContentType = "application/json; charset=utf-8";
                    request.ContentLength = body.Length;
                    using (var stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    var text = reader.ReadToEnd();
                    return string.IsNullOrWhiteSpace(text) ? null : JsonSerializer.DeserializeFromString<TResponse>(text);
                }
            }
            catch (WebException)
            {
                return null;
            }
        }
    }
}
