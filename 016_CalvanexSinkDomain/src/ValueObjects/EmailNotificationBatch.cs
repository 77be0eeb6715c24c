/*
 * Pairs a collection of notifications with one set of mail server settings.
 */
using System.Collections.Generic;

namespace Calvanex.Sink.Domain.ValueObjects
{
    public class EmailNotificationBatch
    {
        public ICollection<EmailNotification> Notifications { get; set; }

        public EmailNotificationSmtpSettings NotificationSettings { get; set; }
    }
}
