/*
 * Converts between a dictionary and a string of name=value pairs joined by '&'.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNOTIX.Core.Extensions
{
    public static class LegacyCookieExtensions
    {
        #region Method(s)

        public static IDictionary<string, string> FromLegacyCookieString(this string legacyCookie)
        {
            // Example: "a=1&b=2" yields {a:1, b:2}. A pair without '=' throws
            // IndexOutOfRangeException, a repeated name throws from ToDictionary, and text after a
            // second '=' is dropped.
            return (
                from pair in legacyCookie.Split('&')
                let arr = pair.Split('=')
                select new { name = arr[0], value = arr[1] })
                    .ToDictionary(e => e.name, e => e.value);
        }


        /// <summary>
        /// Values are written as they are, unescaped.
        /// </summary>
        public static string ToLegacyCookieString(this IDictionary<string, string> dict)
        {
            return (string.Join("&", dict.Select(kvp => string.Join("=", kvp.Key, kvp.Value)).ToArray()));
        }

        #endregion Method(s)
    }
}
