using System.Collections.Generic;

namespace Rendarel.Notifications.Email.Contracts
{
    /// <summary>
    /// The notifications of one send with the SMTP settings to send them by, as the notification
    /// services hand them to the e-mail worker (serialized).
    /// </summary>
    public class EmailNotificationBatch
    {
        public EmailNotificationSmtpSettings NotificationSettings { get; set; }

        public ICollection<EmailNotification> Notifications { get; set; }
    }
}
