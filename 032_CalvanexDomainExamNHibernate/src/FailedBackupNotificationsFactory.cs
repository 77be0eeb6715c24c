/*
 * Turns a failed-backup event into HTML email notifications, one per address in the event. Make
 * reads the UI locale from the configuration and writes the localized subject into the passed
 * settings object. It then loads the template file for that locale and builds each message. The
 * builder reads the subject back from settings, so the subject must be set first. Only en-US and
 * ru-RU are supported; any other locale throws before any notification is built.
 */
namespace Calvanex.Domain.Exam.NHibernate
{
    using Events;

    using Notifications.Templates;

    using JALNOTIX.Core.Data.NHibernate;

    using Rendarel.Notifications.Email.Contracts;

    using System.IO;
    using System;
    using System.Collections.Generic;
    using Calvanex.I18N;
    using Calvanex.Core;
    using System.Globalization;
    using Calvanex.Configuration;
    using Calvanex.Domain.LearningCenter;

    public class FailedBackupNotificationsFactory : IEmailNotificationsFactory<FailedBackupNotificationEvent>
    {
        private readonly ISessionManager _sessionManager;

        public FailedBackupNotificationsFactory(ISessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        /// <summary>
        /// An event with no addresses gives an empty Notifications list; OnceSentNotifications is
        /// left unset.
        /// </summary>
        public MakeEmailNotificationsResult Make(EmailNotificationSmtpSettings settings, FailedBackupNotificationEvent failedBackupNotificationEvent)
        {
            var locale = Config.Get<CalvanexConfiguration>(_sessionManager).UILocale;
            settings.FailedBackupNotificationSubject = GetEmployeeNotificationSubjectByLocale(locale);
            var failedBackupNotificationsTemplates = new FailedBackupNotificationsTemplates
                (File.ReadAllText(FailedBackupNotificationTemplatesByLocale(locale)));

            var result = new MakeEmailNotificationsResult{Notifications = new List<EmailNotification>()};

            foreach (var emailAddress in failedBackupNotificationEvent.EmailAddress)
            {
                result.Notifications.Add(MakeFailedBackUpNotification(failedBackupNotificationsTemplates, emailAddress,
                    settings, failedBackupNotificationEvent));
            }

            return result;
        }

        /// <summary>
        /// Each message has a single receiver and the sender from settings. The [failed-at],
        /// [message] and [olimpoks-node] markers are replaced by the event's time, its message and
        /// a node URL. A null message removes its marker, since string.Replace treats a null new
        /// value as empty. FailedAt uses the current culture's default format.
        /// </summary>
        private static EmailNotification MakeFailedBackUpNotification(FailedBackupNotificationsTemplates failedBackupNotificationsTemplates, string emailAddress,
            EmailNotificationSmtpSettings settings, FailedBackupNotificationEvent failedBackupNotificationEvent)
        {
            return new EmailNotification
            {
                Message = new EmailMessage
                {
                    IsHtml = true,
                    Subject = settings.FailedBackupNotificationSubject,
                    Body = failedBackupNotificationsTemplates.MainTemplate.
                        Replace("[failed-at]",failedBackupNotificationEvent.FailedAt.ToString()).
                        Replace("[message]",failedBackupNotificationEvent.Message).
                        Replace("[olimpoks-node]",FetchCalvanexUrl(failedBackupNotificationEvent.NodeUrl))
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
        /// A non-blank GlobalNodeUrl setting overrides the URL sent with the event.
        /// </summary>
        private static string FetchCalvanexUrl(string nodeUrl)
        {
            if (string.IsNullOrWhiteSpace(JALNOTIX.Core.Properties.Settings.Default.GlobalNodeUrl))
            {
                return nodeUrl;
            }

            return JALNOTIX.Core.Properties.Settings.Default.GlobalNodeUrl;
        }
        
        private static string FailedBackupNotificationTemplatesByLocale(string locale)
        {
            switch (locale)
            {
                case "en-US":
                    return CalvanexPaths.Default.FailedBackupNotificationTemplatesEnFilePath;
                case "ru-RU":
                    return CalvanexPaths.Default.FailedBackupNotificationTemplatesRuFilePath;
                default:
                    throw new Exception("Unknown local");
            }
        }

        /// <summary>
        /// Reads the subject from the SmtpSettings resources for that culture;
        /// ResourceManager.GetString returns null when the key is missing.
        /// </summary>
        private static string GetEmployeeNotificationSubjectByLocale(string local)
        {
            return global::Calvanex.I18N.Calvanex.SmtpSettings.ResourceManager.GetString("FailedBackupNotificationSubjectDefault", new CultureInfo(local));
        }
    }
}
