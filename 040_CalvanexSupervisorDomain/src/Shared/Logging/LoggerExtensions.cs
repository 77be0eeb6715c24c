using log4net;
using Microsoft.Extensions.Logging;

namespace Calvanex.Supervisor.Shared.Logging
{
    public static class LoggerExtensions
    {
        /// <summary>
        /// Adds a property to every log entry (log4net global context; "%property{name}" in the
        /// layout of log4net.config).
        /// </summary>
        public static ILogger AddProperty(this ILogger log, string name, object value)
        {
            GlobalContext.Properties[name] = value;
            return log;
        }
    }
}
