/*
 * Reads the workplace token cookie as a Guid. TryFetchWorkPlaceToken reports either the token or
 * the reason it failed in a tuple, and FetchWorkPlaceToken turns any failure into a
 * CookiesDisabledException.
 */
using System;
using System.Web;
using Calvanex.Core.Mvc.Security;

namespace Calvanex.Core.Web
{
    public static class HttpContextBaseExtensions
    {
        private const string WorkPlaceTokenCookieName = "WorkplaceToken";

        /// <summary>
        /// The workplace token from the request's cookie (or the one set on the response in this request).
        /// </summary>
        public static (Guid token, bool success, string error) TryFetchWorkPlaceToken(this HttpContextBase httpContext)
        {
            // The request's cookie is checked first. Falling back to the response lets a token
            // issued earlier in this same request be found before the browser sends it back.
            var cookie = httpContext.Request.Cookies[WorkPlaceTokenCookieName]
                         ?? httpContext.Response.Cookies.Get(WorkPlaceTokenCookieName);
            if (cookie == null)
            {
                return (Guid.Empty, false, "cookie " + WorkPlaceTokenCookieName + " is missing");
            }
            if (!Guid.TryParse(cookie.Value, out var token))
            {
                // The raw value goes into the error text: a cookie holding "abc" gives "cookie
                // WorkplaceToken is not a Guid: abc".
                return (Guid.Empty, false, "cookie " + WorkPlaceTokenCookieName + " is not a Guid: " + cookie.Value);
            }
            return (token, true, null);
        }

        public static Guid FetchWorkPlaceToken(this HttpContextBase httpContext)
        {
            var (token, success, _) = httpContext.TryFetchWorkPlaceToken();
            if (!success)
            {
                // A missing cookie and a malformed one both end here, and the error text from the
                // try method is dropped.
                throw new CookiesDisabledException();
            }
            return token;
        }
    }
}
