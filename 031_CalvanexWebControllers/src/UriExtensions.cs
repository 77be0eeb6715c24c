/*
 * Reduces a URL to scheme, host and port, dropping path, query and fragment. UriBuilder omits a
 * port equal to the scheme's default, and the string ends with "/".
 */
using System;

namespace Calvanex.Web.Controllers
{
    public static class UriExtensions
    {
        public static string GetRequestUrlBase(this Uri requestUrl)
        {
            var uriBuilder
                = new UriBuilder 
                { 
                    Scheme = requestUrl.Scheme,
                    Host = requestUrl.Host,
                    Port = requestUrl.Port
                };
            return uriBuilder.Uri.ToString();
        }
    }
}
