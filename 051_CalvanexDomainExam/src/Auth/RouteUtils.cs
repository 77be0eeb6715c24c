/*
 * Lets MVC routing match an arbitrary URL instead of the current request. A minimal
 * HttpContextBase exposes a request whose app-relative path is the given URL and whose PathInfo is
 * empty, and that context is passed to RouteTable.Routes.GetRouteData. Only these two request
 * members are overridden, so any route that reads other request members reaches HttpRequestBase's
 * defaults, which throw NotImplementedException.
 */
using System.Web;
using System.Web.Routing;

namespace Calvanex.Domain.Exam.Auth
{
    internal static class RouteUtils
    {
        /// <summary>
        /// Combines the other two helpers in one call.
        /// </summary>
        public static RouteData GetRouteDataByUrl(string url)
        {
            return GetRouteDataByHttpContext(GetHttpContextByUrl(url));
        }

        public static RouteData GetRouteDataByHttpContext(HttpContextBase httpContext)
        {
            return RouteTable.Routes.GetRouteData(httpContext);
        }

        public static HttpContextBase GetHttpContextByUrl(string url)
        {
            return new RewritedHttpContextBase(url);
        }

        private class RewritedHttpContextBase : HttpContextBase
        {
            private readonly HttpRequestBase _mockHttpRequestBase;

            public RewritedHttpContextBase(string appRelativeUrl)
            {
                _mockHttpRequestBase = new MockHttpRequestBase(appRelativeUrl);
            }

            public override HttpRequestBase Request => _mockHttpRequestBase;
        }

        private class MockHttpRequestBase : HttpRequestBase
        {
            private readonly string _appRelativeUrl;

            public MockHttpRequestBase(string appRelativeUrl)
            {
                // "/exam/start" becomes "~/exam/start", but "exam" becomes "~exam" because no
                // slash is added. A null URL throws here.
                if (!appRelativeUrl.StartsWith("~"))
                {
                    appRelativeUrl = "~" + appRelativeUrl;
                }
                _appRelativeUrl = appRelativeUrl;
            }

            public override string AppRelativeCurrentExecutionFilePath => _appRelativeUrl;
            public override string PathInfo => "";
        }
    }
}
