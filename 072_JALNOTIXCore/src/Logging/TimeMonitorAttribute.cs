/*
 * Times MVC actions when the time-monitoring setting is on. It writes a START line and an END
 * line, sharing one request GUID, to the "calvanex-time-monitor" log at WARN level.
 */
using System;
using System.Diagnostics;
using System.Web.Mvc;
using log4net;

namespace JALNOTIX.Core.Logging
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class TimeMonitorAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Created with level "ALL", so the WARN lines are written whatever DefaultLogLevel is.
        /// </summary>
        private static readonly ILog _logger = Log.CreateLogger("calvanex-time-monitor", "ALL");

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (!Properties.Settings.Default.IsTimeMonitoringAllowed)
            {
                return;
            }

            var requestId = Guid.NewGuid();
            var stopwatch = new Stopwatch();
            var request = filterContext.HttpContext.Request;
            _logger.Warn(string.Format("[{0}] START {1} {2}?{3}", requestId, request.HttpMethod, request.Path, request.QueryString));
            // OnActionExecuted reads the id and stopwatch back from these same Items keys.
            filterContext.HttpContext.Items["__id__"] = requestId;
            filterContext.HttpContext.Items["__stopwatch__"] = stopwatch;
            // Started last, so writing the START line is not counted in the elapsed time.
            stopwatch.Start();
        }

        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            if (!Properties.Settings.Default.IsTimeMonitoringAllowed)
            {
                return;
            }

            var requestId = filterContext.HttpContext.Items["__id__"];
            var stopwatch = (Stopwatch)filterContext.HttpContext.Items["__stopwatch__"];
            stopwatch.Stop();
            var request = filterContext.HttpContext.Request;
            _logger.Warn(string.Format("[{0}] END {1}ms {2} {3}?{4}", requestId, stopwatch.ElapsedMilliseconds, request.HttpMethod, request.Path, request.QueryString));
        }
    }
}
