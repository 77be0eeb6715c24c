/*
 * Describes one named cookie by its name, path and lifetime in days. Set writes the cookie using
 * the web.config httpCookies settings, Unset overwrites it with an already-expired copy, and Get
 * reads it from the request by name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;

namespace Calvanex.Domain.Exam.Auth
{
    public class AuthCookieRegistration
    {
        private readonly int _expirationDays;

        /// <summary>
        /// Path defaults to "/".
        /// </summary>
        public AuthCookieRegistration(string name, int expirationDays) : this(name, "/", expirationDays)
        {
        }

        public AuthCookieRegistration(string name, string path, int expirationDays)
        {
            _expirationDays = expirationDays;

            Name = name;
            Path = path;
        }

        public string Name { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// Counts from today's local midnight, not from now: with 30 days, a cookie set late in the
        /// evening still expires 30 days after that day began. The value is recomputed on each
        /// read.
        /// </summary>
        public DateTime Expires => DateTime.Today.AddDays(_expirationDays);

        public void Set(HttpResponseBase response, object data)
        {
            // HttpOnly and Secure follow the system.web/httpCookies configuration section.
            var cookieSettings =
                (HttpCookiesSection)WebConfigurationManager.GetWebApplicationSection("system.web/httpCookies");

            var cookie = new HttpCookie(Name)
            {
                Expires = Expires,
                Path = Path,
                HttpOnly = cookieSettings.HttpOnlyCookies,
                Secure = cookieSettings.RequireSSL
            };

            if (data != null)
            {
                // Each property of data becomes a subkey, and Convert.ToString renders its value.
                // AnonymousObjectToHtmlAttributes turns underscores into hyphens, so new { user_id
                // = 5 } yields subkey "user-id" = "5".
                foreach (KeyValuePair<string, object> pair in HtmlHelper.AnonymousObjectToHtmlAttributes(data))
                {
                    cookie.Values.Set(pair.Key, Convert.ToString(pair.Value));
                }
            }

            response.Cookies.Add(cookie);
        }

        public void Unset(HttpResponseBase response)
        {
            // A date ten years back makes the browser drop the cookie, but only when Name and Path
            // match the ones used in Set.
            var cookie = new HttpCookie(Name)
            {
                Expires = DateTime.Today.AddYears(-10),
                Path = Path
            };

            response.Cookies.Add(cookie);
        }

        public HttpCookie Get(HttpRequestBase request)
        {
            return request.Cookies[Name];
        }
    }
}
