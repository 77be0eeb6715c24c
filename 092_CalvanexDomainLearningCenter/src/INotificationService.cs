/*
 * Email contracts: one supplies SMTP settings, and the other sends a batch of notifications using
 * settings the caller passes in.
 */
using System.Collections.Generic;
using Rendarel.Notifications.Email.Contracts;

namespace Calvanex.Domain.LearningCenter
{
    public interface IEmailNotificationSmtpSettingsProvider
    {
        EmailNotificationSmtpSettings Get();
    }

    public interface INotificationService
    {
        void Send(EmailNotificationSmtpSettings notificationSettings, ICollection<EmailNotification> notifications);
    }
}
