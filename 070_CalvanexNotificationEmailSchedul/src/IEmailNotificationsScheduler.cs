/*
 * Contract turning SMTP settings and a batch of profile exams into the email notifications to
 * send.
 */
using System.Collections.Generic;
using Rendarel.Notifications.Email.Contracts;

namespace Calvanex.Notification.Email.Scheduler
{
    public interface IEmailNotificationsScheduler
    {
        ICollection<EmailNotification> Schedule(EmailNotificationSmtpSettings settings,
            ProfileExamsBatch profileExamsBatch);
    }
}
