/*
 * Builds success-backup HTML email notifications, one per address in the event. The configured UI
 * locale selects both the subject and the template file, and only en-US and ru-RU are accepted.
 * The subject is written into the passed settings object before the messages read it back.
 */
namespace Calvanex.Domain.Exam.NHibernate
{
    using Events;

    using Notifications.Templates;

    using JALNOTIX.Core.Data.NHibernate;

    using Rendarel.Notifications.Email.Contracts;

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Calvanex.Configuration;
    using Calvanex.Core;
    using Calvanex.Domain.LearningCenter;
    using Calvanex.I18N;

    public class SuccessBackupNotificationsFactory : IEmailNotificationsFactory<SuccessBackupNotificationEvent>
    {
        private readonly ISessionManager _sessionManager;

        public SuccessBackupNotificationsFactory(ISessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        /// <summary>
        /// The event supplies only the address list. An empty list yields an empty Notifications
        /// collection, and OnceSentNotifications stays unset.
        /// </summary>
        public MakeEmailNotificationsResult Make(EmailNotificationSmtpSettings settings, SuccessBackupNotificationEvent successBackupNotificationEvent)
        {
            var locale = Config.Get<CalvanexConfiguration>(_sessionManager).UILocale;

            settings.SuccessBackupNotificationSubject = GetEmployeeNotificationSubjectByLocale(locale);

            var successBackupNotificationsTemplates = new SuccessBackupNotificationsTemplates
                (File.ReadAllText(SuccessBackupNotificationTemplatesByLocale(locale)));  

            var result = new MakeEmailNotificationsResult {Notifications = new List<EmailNotification>()};

            foreach (var emailAddress in successBackupNotificationEvent.EmailAddress)
            {
                result.Notifications.Add(MakeSuccessBackUpNotification(successBackupNotificationsTemplates, emailAddress,
                    settings));
            }

            return result;
        }

        /// <summary>
        /// The body is the template text as loaded, with no markers replaced, so every receiver
        /// gets the same message. Each notification has one receiver and the sender address from
        /// settings.
        /// </summary>
        private static EmailNotification MakeSuccessBackUpNotification(SuccessBackupNotificationsTemplates successBackupNotificationsTemplates, string emailAddress,
            EmailNotificationSmtpSettings settings)
        {
            return new EmailNotification
            {
                Message = new EmailMessage
                {
                    IsHtml = true,
                    Subject = settings.SuccessBackupNotificationSubject,
                    Body = successBackupNotificationsTemplates.MainTemplate,                        
                },

                Receivers = new List<EmailMessageBox>
                {
                    new EmailMessageBox
                    {
                        EmailAddress = emailAddress
                    }
                },

                Sender = new EmailMessageBox
                {
                    EmailAddress = settings.SenderEmail
                }
            };
        }

        /// <summary>
        /// An unsupported locale makes Make throw, and by then the subject may already have been
        /// written into settings.
        /// </summary>
        private static string SuccessBackupNotificationTemplatesByLocale(string locale)
        {
            switch (locale)
            {
                case "en-US":
                    return CalvanexPaths.Default.SuccessBackupNotificationTemplatesEnFilePath;
                case "ru-RU":
                    return CalvanexPaths.Default.SuccessBackupNotificationTemplatesRuFilePath;
                default:
                    throw new Exception("Unknown local");
            }
        }

        /// <summary>
        /// Reads the subject from the SmtpSettings resources for the given culture; GetString
        /// yields null when the key is absent.
        /// </summary>
        private static string GetEmployeeNotificationSubjectByLocale(string local)
        {
            return global::Calvanex.I18N.Calvanex.SmtpSettings.ResourceManager.GetString("SuccessBackupNotificationSubjectDefault", new CultureInfo(local));
        }
    }
}
