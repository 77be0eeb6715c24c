/*
 * Replaces the Exchange sender on systems other than Windows. SendAsync drops every notification
 * and writes one warning per call, however many notifications it gets.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Calvanex.Sink.Domain.ValueObjects;

namespace Calvanex.Sink.Domain.Implementations
{
    public class NotSupported4LinuxMSExchangeNotificationService : INotificationService
    {
        private readonly ILogger _log;
        
        public NotSupported4LinuxMSExchangeNotificationService(ILogger log)
        {
            _log = log;
        }
        
        public Task SendAsync(EmailNotificationSmtpSettings notificationSettings, params EmailNotification[] notifications)
        {
            _log.LogWarning($"NOT SUPPORTED FOR LINUX");
            return Task.CompletedTask;
        }
    }
}
