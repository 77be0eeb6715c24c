using System.Web;

namespace Calvanex.Web.Controllers.Security
{
    public static class HttpRequestExtensions
    {
        /// <summary>
        /// Where to come back after signing in: the request's returnUrl parameter, else the
        /// requested address itself.
        /// </summary>
        public static string FetchReturnUrl(this HttpRequestBase request)
        {
            var returnUrl = request["returnUrl"];
            return string.IsNullOrWhiteSpace(returnUrl) ? request.RawUrl : returnUrl;
        }
    }
}
