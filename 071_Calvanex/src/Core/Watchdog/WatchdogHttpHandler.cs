/*
 * Answers every request with status 200 and no body, which DefaultWatchdog.Ping counts as a live
 * node.
 */
using System.Web;

namespace Calvanex.Core.Watchdog
{
    public class WatchdogHttpHandler : IHttpHandler
    {
        #region IHttpHandler Members

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.StatusCode = 200;
        }

        #endregion
    }
}
