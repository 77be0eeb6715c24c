/*
 * Builds HTML email notifications for the study-flow batch: one per distinct employee identity
 * with an email, and one for the responsible person. Templates come from locale-specific files.
 * Employee templates for ru-RU and en-US are loaded in the constructor, and the responsible
 * template is loaded on demand and cached for the last locale used. Each letter is built in three
 * steps: Preprocess resolves if-calvanex blocks with a function object over the batch data;
 * placeholders are then replaced with HTML-encoded values; and receivers come from a ';'-separated
 * address list. A letter with no usable address is skipped rather than sent empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Calvanex.Core;
using Calvanex.Domain.Exam.NHibernate.Notifications;
using Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions;
using Calvanex.Domain.Exam.NHibernate.Notifications.Templates;
using Calvanex.I18N;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.Properties;
using JALNOTIX.Core.Services;
using Rendarel.Notifications.Email.Contracts;

namespace Calvanex.Domain.Exam.NHibernate
{
    /// <summary>
    /// Класс для создания email-уведомлений о назначении изучения профилей квалификации.
    /// </summary>
    public class StudyFlowEmailNotificationsFactory : IStudyFlowEmailNotificationsFactory
    {
        /// <summary>
        /// Separator for several addresses in one email field.
        /// </summary>
        private const string emailSeparator = ";";

        private StudyFlowEmployeeNotificationTemplates _studyFlowEmployeeNotificationsTemplatesRu;
        private StudyFlowEmployeeNotificationTemplates _studyFlowEmployeeNotificationsTemplatesEn;

        /// <summary>
        /// Cache keyed by _studyFlowResponsibleNotificationTemplatesLocal. A call with another
        /// locale rereads the file and replaces both fields.
        /// </summary>
        private StudyFlowResponsibleNotificationTemplates _studyFlowResponsibleNotificationTemplates;
        private string _studyFlowResponsibleNotificationTemplatesLocal;

        /// <summary>
        /// Конструктов.
        /// </summary>
        public StudyFlowEmailNotificationsFactory()
        {
            // Both files are read at construction, so a missing file makes the factory itself fail
            // to build.
            _studyFlowEmployeeNotificationsTemplatesRu = new StudyFlowEmployeeNotificationTemplates(File.ReadAllText(FetchStudyFlowEmployeeNotificationTemplatesByLocale("ru-RU")));
            _studyFlowEmployeeNotificationsTemplatesEn = new StudyFlowEmployeeNotificationTemplates(File.ReadAllText(FetchStudyFlowEmployeeNotificationTemplatesByLocale("en-US")));
        }

        /// <summary>
        /// Создает email-уведомления для сотрудислушателей о назначении изучения профилей квалификации.
        /// </summary>
        public MakeEmailNotificationsResult MakeEmployeeNotification(StudyFlowProfileExamsBatch batch, string local)
        {
            var makeResult = new MakeEmailNotificationsResult { Notifications = new LinkedList<EmailNotification>() };

            // A null or empty exam list yields a result with an empty notification list.
            var exams = batch.Exams?.Any() == true ? batch.Exams : new LinkedList<Entities.Pseudo.MonitoringFlattenedProfileResult>();
            // Rows with a blank email are dropped. The rest are grouped on all five fields, so one
            // EmployeeId with, say, two different passwords in the rows gets two letters. The
            // query is lazy and runs in the foreach below.
            var notifications = exams.Where(e => !string.IsNullOrWhiteSpace(e.EmployeeEmail))
                .GroupBy(e => new
                {
                    e.EmployeeId,
                    e.EmployeeEmail,
                    e.EmployeeFullName,
                    e.EmployeeLogin,
                    e.EmployeePassword
                })
                .Select(e => MakeEmployeeStudyFlowNotification(batch.SmtpSettings, GetNotificationsTemplate(local),
                    batch.NodeUrl, e.Key.EmployeeEmail, e.Key.EmployeeFullName, e.Key.EmployeeLogin, e.Key.EmployeePassword, e.ToList(), batch.EndDate, local))
                .Where(e => e != null);
            foreach (var notification in notifications)
            {
                makeResult.Notifications.Add(notification);
            }

            return makeResult;
        }

        /// <summary>
        /// Any locale other than exactly "en-US", including null, gets the Russian templates.
        /// </summary>
        private StudyFlowEmployeeNotificationTemplates GetNotificationsTemplate(string local)
        {
            if (local == "en-US")
            {
                return _studyFlowEmployeeNotificationsTemplatesEn;
            }
            else
            {
                return _studyFlowEmployeeNotificationsTemplatesRu;
            }
        }

        /// <summary>
        /// Создает email-уведомления для ответственных о назначении изучения профилей квалификации.
        /// </summary>
        public MakeEmailNotificationsResult MakeResponsibleNotification(StudyFlowProfileExamsBatch batch, string local)
        {
            var makeResult = new MakeEmailNotificationsResult { Notifications = new List<EmailNotification>() };

            // Reloads when nothing is cached or the locale differs from the cached one. A locale
            // other than en-US or ru-RU throws there.
            if (_studyFlowResponsibleNotificationTemplates == null || _studyFlowResponsibleNotificationTemplatesLocal != local)
            {
                _studyFlowResponsibleNotificationTemplates = new StudyFlowResponsibleNotificationTemplates(File.ReadAllText(FetchStudyFlowResponsibleNotificationTemplatesByLocale(local)));
                _studyFlowResponsibleNotificationTemplatesLocal = local;
            }

            EmailNotification notification = null; ;
            notification = MakeResponsibleStudyFlowNotification(batch.SmtpSettings,
                    _studyFlowResponsibleNotificationTemplates, batch, local);

            // Null means the responsible email held no usable address; the result then has no
            // notifications.
            if (notification != null)
            {
                makeResult.Notifications.Add(notification);
            }

            return makeResult;
        }

        #region [.Make notification implementations.]

        private static EmailNotification MakeResponsibleStudyFlowNotification(EmailNotificationSmtpSettings settings,
            StudyFlowResponsibleNotificationTemplates notificationTemplates, StudyFlowProfileExamsBatch batch, string local)
        {
            var to = SplitEmails(batch.ResponsibleEmail);
            if (to.Length == 0)
            {
                return null;
            }

            // Grouped by trimmed full name, so " Ann " and "Ann" share one block. Each block is
            // EmployeeTemplate with that employee's ProfileTemplate lines concatenated at
            // [unassigned-profiles].
            var unassignedProfiles = !batch.UnassignedProfiles.Any()
                 ? Enumerable.Empty<string>()
                 : batch.UnassignedProfiles
                     .GroupBy(e => e.EmployeeFullName.Trim())
                     .Select(g =>
                     {
                         var profiles = g.Select(p => notificationTemplates.ProfileTemplate.Replace("[profile-name]", HtmlEncode(p.ProfileAlternativeName)));
                         return notificationTemplates.EmployeeTemplate
                             .Replace("[employee-personal-name]", HtmlEncode(g.Key.Trim()))
                             .Replace("[unassigned-profiles]", string.Join(string.Empty, profiles));
                     });
            // One UnaddedEmployeesTemplate copy per message, each with its encoded message
            // inserted.
            var unaddedEmployees = !batch.UnaddedEmployeesMessages.Any() 
                ? Enumerable.Empty<string>() 
                : batch.UnaddedEmployeesMessages.Select(m => notificationTemplates.UnaddedEmployeesTemplate.Replace("[unadded-employee-message]", HtmlEncode(m)));

            // if-calvanex blocks are resolved before any placeholder is filled. Inserted names and
            // messages are therefore never scanned for "if-calvanex".
            var bodyWithOutSlaves =
                notificationTemplates.Preprocess(notificationTemplates.MainTemplate,
                    new StudyFlowResponsibleNotificationTemplateFunction(batch.UnassignedProfiles.Count,
                        batch.UnaddedEmployeesCount));

            // For example, 10 employees in the flow with 3 not added gives 7.
            var addedEmployeesCount = batch.StudyFlowEmployeesCount - batch.UnaddedEmployeesCount;

            // Replacements run in order, and each covers every occurrence. The fragments inserted
            // at [unassigned-profiles-by-employees] and [unadded-employees] therefore get only
            // [olimpoks-node] filled afterwards, and a [timestamp] inside them stays as is.
            return new EmailNotification
            {
                Message = new EmailMessage
                {
                    IsHtml = true,
                    Subject = !string.IsNullOrWhiteSpace(settings.StudyFlowSupervisorNotificationSubject)
                        ? settings.StudyFlowSupervisorNotificationSubject
                        : GetSupervisorNotificationSubjectByLocale(local),
                    
                    Body = bodyWithOutSlaves.Replace("[timestamp]", batch.Timestamp.ToString(Settings.Default.NotificationsDateFormat))
                        .Replace("[added-employees-count]", addedEmployeesCount.ToString())
                        .Replace("[unadded-employees-count]", batch.UnaddedEmployeesCount.ToString())
                        .Replace("[unassigned-profiles-by-employees]", string.Join(string.Empty, unassignedProfiles))
                        .Replace("[unadded-employees]", string.Join(string.Empty, unaddedEmployees))
                        .Replace("[olimpoks-node]", batch.NodeUrl ?? CloudInformation.DefaultUrl)
                },
                Receivers = EmailMessageBox.CreateReceives(to),
                Sender = EmailMessageBox.CreateSender(settings, Settings.Default.SenderEmail)
            };
        }

        private static EmailNotification MakeEmployeeStudyFlowNotification(EmailNotificationSmtpSettings settings,
            StudyFlowEmployeeNotificationTemplates notificationTemplates, string nodeUrl, string employeeEmail, string employeeFullName, 
            string employeeLogin, string employeePassword, ICollection<Entities.Pseudo.MonitoringFlattenedProfileResult> exams, DateTime? endDate, string local)
        {
            var to = SplitEmails(employeeEmail);
            if (to.Length == 0)
            {
                return null;
            }

            // A missing end date puts an empty string at [end-date].
            var endDateSend = endDate?.ToString(Settings.Default.NotificationsDateFormat) ?? string.Empty;
            // One base function serves the main template and, wrapped per exam, each profile
            // fragment.
            var baseFunction = new StudyFlowEmployeeNotificationTemplateFunction(endDate);
            // Each exam gets its own preprocessed profile fragment before the names are inserted.
            // The query is lazy and runs inside string.Join when Body is built.
            var profiles = exams.Select(pe =>
                notificationTemplates.Preprocess(notificationTemplates.ProfileTemplate, new ProfileExamNotificationTemplateFunction(baseFunction, pe))
                    .Replace("[profile-name]", HtmlEncode(pe.ProfileName))
                    .Replace("[profile-alternative-name]", HtmlEncode(pe.ProfileAlternativeName)));

            var bodyWithOutSlaves =
                notificationTemplates .Preprocess(notificationTemplates.MainTemplate,
                    baseFunction);

            // Fragments joined at [profiles] come after the name, date, login and password
            // replacements. Inside them, only the store links and [olimpoks-node] get filled. The
            // store link settings are inserted without HTML encoding.
            return new EmailNotification
            {
                Message = new EmailMessage
                {
                    IsHtml = true,
                    Subject = !string.IsNullOrWhiteSpace(settings.StudyFlowEmployeeNotificationSubject)
                        ? settings.StudyFlowEmployeeNotificationSubject
                        : GetStudyFlowEmployeeNotificationSubjectDefaultByLocale(local),
                    
                    Body = bodyWithOutSlaves.Replace("[employee-personal-name]", HtmlEncode(employeeFullName.Trim()))
                        .Replace("[end-date]", endDateSend)
                        .Replace("[employee-login]", HtmlEncode(employeeLogin))
                        .Replace("[employee-password]", HtmlEncode(employeePassword))
                        .Replace("[profiles]", string.Join(string.Empty, profiles))
                        .Replace("[olimpoks-google-play-link]", Settings.Default.OlimpoksGooglePlayNode)
                        .Replace("[olimpoks-app-store-link]", Settings.Default.OlimpoksAppStoreNode)
                        .Replace("[olimpoks-node]", nodeUrl ?? CloudInformation.DefaultUrl)
                },
                Receivers = EmailMessageBox.CreateReceives(to),
                Sender = EmailMessageBox.CreateSender(settings, Settings.Default.SenderEmail)
            };
        }
        #endregion

        #region [.Helpers.]

        /// <summary>
        /// Only en-US and ru-RU have files; any other value, null included, throws.
        /// </summary>
        private static string FetchStudyFlowEmployeeNotificationTemplatesByLocale(string local)
        {
            switch (local)
            {
                case "en-US":
                    return CalvanexPaths.Default.StudyFlowEmployeeNotificationTemplatesEnFilePath;
                case "ru-RU":
                    return CalvanexPaths.Default.StudyFlowEmployeeNotificationTemplatesRuFilePath;
                default:
                    throw new Exception("Unknown local");
            }
        }

        private static string FetchStudyFlowResponsibleNotificationTemplatesByLocale(string local)
        {
            switch (local)
            {
                case "en-US":
                    return CalvanexPaths.Default.StudyFlowResponsibleNotificationTemplatesEnFilePath;
                case "ru-RU":
                    return CalvanexPaths.Default.StudyFlowResponsibleNotificationTemplatesRuFilePath;
                default:
                    throw new Exception("Unknown local");
            }
        }

        /// <summary>
        /// Escapes characters such as &lt;, &gt; and &amp; so that names, logins and messages
        /// appear as text in the HTML body.
        /// </summary>
        private static string HtmlEncode(string value)
        {
            return System.Net.WebUtility.HtmlEncode(value);
        }

        /// <summary>
        /// For example, "a@x; ;b@y " gives ["a@x", "b@y"]. A null or empty input gives an empty
        /// array, which makes the callers return no notification.
        /// </summary>
        private static string[] SplitEmails(string emails)
        {
            if (string.IsNullOrEmpty(emails))
            {
                return Array.Empty<string>();
            }

            // StringSplitOptions.None keeps empty pieces; the Trim and whitespace filter then
            // remove them.
            return emails.Split(new[] { emailSeparator }, StringSplitOptions.None).Select(e => e.Trim()).Where(e => !string.IsNullOrWhiteSpace(e)).ToArray();
        }

        private static string GetStudyFlowEmployeeNotificationSubjectDefaultByLocale(string local)
        {
            // A null locale falls back to the ru-RU culture for the resource lookup.
            return global::Calvanex.I18N.Calvanex.SmtpSettings.ResourceManager.GetString("StudyFlowEmployeeNotificationSubjectDefault", new CultureInfo(local ?? "ru-RU"));
        }

        private static string GetSupervisorNotificationSubjectByLocale(string local)
        {
            // No null fallback is needed here. This runs only after the template load accepted the
            // locale, so local is en-US or ru-RU.
            return global::Calvanex.I18N.Calvanex.SmtpSettings.ResourceManager.GetString("StudyFlowSupervisorNotificationSubjectDefault", new CultureInfo(local));
        }
        #endregion
    }
}
