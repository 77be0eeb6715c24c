/*
 * Holds the email notifications a factory built and, optionally, the once-sent notification items.
 */
namespace Calvanex.Domain.Exam.NHibernate
{
    using System.Collections.Generic;
    using Events;
    using Rendarel.Notifications.Email.Contracts;

    public class MakeEmailNotificationsResult
    {       
        public ICollection<EmailNotification> Notifications { get; set; }

        public ICollection<OnceSentNotificationItem> OnceSentNotifications { get; set; }
    }
}
