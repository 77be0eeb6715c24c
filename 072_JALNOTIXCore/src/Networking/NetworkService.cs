using System.Web;

namespace JALNOTIX.Core.Networking
{
    /// <summary>
    /// The network address of the client of the current web request (null outside a request).
    /// </summary>
    public static class NetworkService
    {
        public static string GetIP()
        {
            var context = HttpContext.Current;
            return context == null ? null : context.Request.UserHostAddress;
        }
    }
}
