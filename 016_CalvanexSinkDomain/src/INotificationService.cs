/*
 * Sends notifications asynchronously under one settings object; the factory's Make supplies the
 * service instance that does it.
 */
using System.Threading.Tasks;
using Calvanex.Sink.Domain.ValueObjects;

namespace Calvanex.Sink.Domain
{
    public interface INotificationService
    {
        Task SendAsync(EmailNotificationSmtpSettings notificationSettings, params EmailNotification[] notifications);
    }

    public interface INotificationServiceFactory
    {
        INotificationService Make();
    }
}
