using System.Collections.Generic;

namespace Rendarel.Notifications.Email.Contracts
{
    /// <summary>
    /// Notifications that share one server settings object.
    /// </summary>
    public class EmailNotificationBatch
    {
        public ICollection<EmailNotification> Notifications { get; set; }

        public EmailNotificationSmtpSettings NotificationSettings { get; set; }
    }
}
