/*
 * Reads and writes per-browser state kept in cookies of the current ASP.NET request: a host
 * registration token with its terminal id, a persistent user GUID, the signed-in system user id, a
 * subdivision id list and a preshift briefing flag, plus a client IP line. Every member goes
 * through HttpContext.Current, so each call needs a live request. Writers add response cookies
 * with Expires set to DateTime.MaxValue so they persist. Removers set a response cookie's expiry
 * to a day ago so the browser drops it. Readers return null, 0, false or an empty array when the
 * request cookie is missing or blank.
 */
using JALNOTIX.Core.Extensions;
using ServiceStack.Text;
using System;
using System.Linq;
using System.Web;

namespace Calvanex.Core.Activation
{
    public static class CurrentHost
    {
        public static string BindingKey
        {
            get
            {
                var ctx = HttpContext.Current;
                var req = ctx.Request;
                var cookie = req.Cookies["BindingKey"];

                return cookie?.Value;
            }
        }

        public static string Information
        {
            get
            {
                return "IP: " + GetRealIp();
            }
        }

        public static string GetCookieValue(string name)
        {
            var value = HttpContext.Current.Request.Cookies[name];
            return value?.Value;
        }

        /// <summary>
        /// Returns the GUID from the "UserGuid" cookie when it parses. When the cookie is missing
        /// or malformed, it makes a new GUID and sets it as a non-expiring response cookie, so
        /// later requests from the same browser get that same value.
        /// </summary>
        public static Guid GetUserGuid()
        {
            var cookie = HttpContext.Current.Request.Cookies["UserGuid"];
            Guid userGuid;
            if (cookie != null && Guid.TryParse(cookie.Value, out userGuid))
                return userGuid;

            userGuid = Guid.NewGuid();
            cookie = new HttpCookie("UserGuid", $"{userGuid}")
            {
                Expires = DateTime.MaxValue
            };
            HttpContext.Current.Response.Cookies.Add(cookie);

            return userGuid;
        }

        /// <summary>
        /// The "HostToken" cookie holds "&lt;terminal&gt;_&lt;token&gt;". For "12_abc" this returns
        /// "abc", while TerminalId returns 12. It returns null when the cookie is missing or blank.
        /// </summary>
        public static string Token
        {
            get
            {
                var ctx = HttpContext.Current;
                var req = ctx.Request;
                var cookie = req.Cookies["HostToken"];
                var tokens = !string.IsNullOrWhiteSpace(cookie?.Value) ? cookie.Value.Split('_') : null;

                return tokens?[1];
            }
        }

        public static int? TerminalId
        {
            get
            {
                var ctx = HttpContext.Current;
                var req = ctx.Request;
                var cookie = req.Cookies["HostToken"];
                var tokens = !string.IsNullOrWhiteSpace(cookie?.Value) ? cookie.Value.Split('_') : null;

                // For "12_abc" the first segment "12" is parsed. Null comes back only when the
                // cookie is missing or blank.
                return tokens?.Length > 0 
                    ? int.Parse(tokens[0]) 
                    : null as int?;
            }
        }

        /// <summary>
        /// Only the response cookie is expired, so the request in progress still sees HostToken.
        /// Token and TerminalId return null from the next request on.
        /// </summary>
        public static void RemoveHostRegistrationCookies()
        {
            var ctx = HttpContext.Current;
            var cookie = ctx.Response.Cookies["HostToken"];
            if (cookie != null)
            {
                cookie.Expires = DateTime.Now.AddDays(-1d);
            }
        }

        public static void RemoveCookiesbyName(string name)
        {
            var ctx = HttpContext.Current;
            var cookie = ctx.Response.Cookies[name];
            if (cookie != null)
            {
                cookie.Expires = DateTime.Now.AddDays(-1d);
            }
        }

        /// <summary>
        /// The token is stored unchanged. Token and TerminalId read it back by splitting on '_'.
        /// </summary>
        public static void AddHostRegistrationCookies(string token)
        {
            var cookie = new HttpCookie("HostToken", $"{token}")
            {
                Expires = DateTime.MaxValue
            };
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
        /// <summary>
        /// Установить текущего пользователя системы, выполнившего авторизацию в ИДЗ
        /// для сохранения служебной информации (например, сделал ли сотрудник "С Рук") и 
        /// иной удобной информации, чтобы можно было удобна ее достать далее.
        /// </summary>
        /// <param name="userId">Пользователь системы, выполнивший авторизацию</param>
        public static void SetCurrentSystemUserIdCookie(Int32 userId)
        {
            // The id is stored JSON-serialized, so 42 becomes "42"; GetCurrentSystemUserId
            // deserializes it the same way.
            HttpContext.Current.Response.Cookies.Add(new HttpCookie("system_user_id", JsonSerializer.SerializeToString(userId)) { Expires = DateTime.MaxValue });
        }

        /// <summary>
        /// Достать системный идентификатор текущего пользователя системы
        /// </summary>
        /// <returns>Идентификатор пользователя системы</returns>
        public static Int32 GetCurrentSystemUserId()
        {
            var ctx = HttpContext.Current;
            var req = ctx.Request;
            var cookie = req.Cookies["system_user_id"];
            // 0 is returned when no user id cookie is present.
            return !string.IsNullOrWhiteSpace(cookie?.Value) ? JsonSerializer.DeserializeFromString<Int32>(cookie.Value) : 0;                    
        }

        public static int[] GetSubdevisionIds(string separator)
        {
            var ctx = HttpContext.Current;
            var req = ctx.Request;
            var cookie = req.Cookies["subdivisionsList"];
            // With cookie "3,7,,9" and separator "," the result is [3, 7, 9], because empty
            // entries are dropped. Without the cookie the result is an empty array.
            return !string.IsNullOrWhiteSpace(cookie?.Value) ? cookie.Value.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray() : new int[0];
        }

        /// <summary>
        /// Задать в браузере куки "Включен режим предварительного инструктажа"
        /// </summary>
        public static void SetPreshiftBriefingModeCookie()
        {
            HttpContext.Current.Response.Cookies.Add(new HttpCookie("preshift_briefing_mode", "true") { Expires = DateTime.MaxValue });
        }

        /// <summary>
        /// Удалить из броузера куки "Включен режим предварительного инструктажа"
        /// </summary>
        public static void RemovePreshiftBriefingModeCookie()
        {
            var ctx = HttpContext.Current;
            var cookie = ctx.Response.Cookies["preshift_briefing_mode"];
            if (cookie != null)
            {
                cookie.Expires = DateTime.Now.AddDays(-1d);
            }
        }

        /// <summary>
        /// Включен режим предварительного инструктажа
        /// </summary>
        public static bool IsPreshiftBriefingMode()
        {
            var ctx = HttpContext.Current;
            var req = ctx.Request;
            var cookie = req.Cookies["preshift_briefing_mode"];

            // bool.Parse accepts "true" or "false" in any case. A missing cookie means the mode is
            // off.
            return !string.IsNullOrWhiteSpace(cookie?.Value) ? bool.Parse(cookie.Value) : false;
        }

        private static string GetRealIp()
        {
            var ctx = HttpContext.Current;
            var req = ctx.Request;
            string ip = req.ServerVariables["HTTP_X_FORWARDED_FOR"];
            return !string.IsNullOrEmpty(ip) ? ip.Split(',')[0] : req.ServerVariables["REMOTE_ADDR"];
        }
    }
}
