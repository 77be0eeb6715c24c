/*
 * Builds e-mail notifications for entities of reference type T from SMTP settings.
 */
using Rendarel.Notifications.Email.Contracts;

namespace Calvanex.Domain.Exam.NHibernate
{
    public interface IEmailNotificationsFactory<T> where T : class
    {
        MakeEmailNotificationsResult Make(EmailNotificationSmtpSettings settings, T entities);
    }
}
