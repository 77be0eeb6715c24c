/*
 * Picks the notification sender by operating system on each call: on Windows it builds the
 * Exchange Web Services sender, and elsewhere a sender that only logs a warning. Both get the
 * injected logger.
 */
using System.Runtime.InteropServices;
using Microsoft.Extensions.Logging;

namespace Calvanex.Sink.Domain.Implementations
{
    public class DefaultNotificationServiceFactory : INotificationServiceFactory
    {
        private readonly ILogger _log;

        public DefaultNotificationServiceFactory(ILogger log)
        {
            _log = log;
        }

        public INotificationService Make()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return new MSExchangeNotificationService(_log);
            }
            return new NotSupported4LinuxMSExchangeNotificationService(_log);
        }
    }
}
